/*
 * Declares the sample service contract and a DTO holding one integer.
 */
using Volo.Abp.Application.Services;

namespace QuaviNia.XTime.Family.Samples;

public interface ISampleAppService : IApplicationService;

public class SampleDto
{
    public int Value { get; set; }
}
