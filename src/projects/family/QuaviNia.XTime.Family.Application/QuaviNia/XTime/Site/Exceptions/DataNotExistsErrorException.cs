/*
 * A business exception whose message names the item that does not exist.
 */
using Volo.Abp;

namespace QuaviNia.XTime.Site.Exceptions;

public class DataNotExistsErrorException(string name) : BusinessException($"{name} does not exist.");
