/*
 * Holds only the Guid id returned for a created record.
 */
namespace QuaviNia.XTime.Family.Baby.App.Dtos;

public class BabysCreateResponseDto
{
    public Guid Id { get; set; }
}
