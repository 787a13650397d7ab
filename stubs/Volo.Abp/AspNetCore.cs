// Stand-in for ABP's exceptions and auto API controllers, and for the sign-in server (see README).
using System.Security.Claims;
using System.Text.Encodings.Web;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Volo.Abp.Application.Services;

namespace Volo.Abp;

public class BusinessException(string message) : Exception(message);

public class AbpServiceConvention : IApplicationModelConvention
{
    public void Apply(ApplicationModel application)
    {
        foreach (var controller in application.Controllers.Where(c => c.ControllerType.IsAssignableTo(typeof(ApplicationService))))
        foreach (var action in controller.Actions)
        {
            var name = action.ActionName;
            var verb = name.StartsWith("Get") ? "GET" : name.StartsWith("Update") ? "PUT" : name.StartsWith("Delete") ? "DELETE" : "POST";
            // The route here uses the whole kebab-cased action name, so GetPage becomes
            // api/app/babys/get-page. ABP's auto API drops the verb prefix and carries the id in
            // the path.
            var route = $"api/app/{Kebab(controller.ControllerName.Replace("AppService", ""))}/{Kebab(name)}";
            action.Selectors[0].AttributeRouteModel = new(new RouteAttribute(route));
            action.Selectors[0].ActionConstraints.Add(new HttpMethodActionConstraint([verb]));
            action.Filters.Add(new AbpExceptionFilter());
            foreach (var parameter in action.Parameters)
                parameter.BindingInfo = new() { BindingSource = verb is "GET" or "DELETE" || parameter.ParameterName == "id" ? BindingSource.Query : BindingSource.Body };
        }
    }

    private static string Kebab(string name) => Regex.Replace(name, "(?<!^)[A-Z]", "-$0").ToLowerInvariant();
}

public class AbpExceptionFilter : IExceptionFilter
{
    public void OnException(ExceptionContext context)
    {
        // Other exceptions pass through this stub unhandled; ABP's filter answers them too, with
        // status 500.
        if (context.Exception is not (BusinessException or UnauthorizedAccessException)) return;
        context.Result = new ObjectResult(new { error = new { message = context.Exception.Message } }) { StatusCode = context.Exception is BusinessException ? 403 : 401 };
        context.ExceptionHandled = true;
    }
}

public class BearerUserAuthenticationHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder)
    : AuthenticationHandler<AuthenticationSchemeOptions>(options, logger, encoder)
{
    protected override Task<AuthenticateResult> HandleAuthenticateAsync() => Task.FromResult(
        Request.Headers.Authorization.ToString() is var header && header.StartsWith("Bearer ") && Guid.TryParse(header[7..], out var userId)
            ? AuthenticateResult.Success(new(new(new ClaimsIdentity([new Claim("sub", $"{userId}")], Scheme.Name)), Scheme.Name))
            : AuthenticateResult.NoResult());
}
