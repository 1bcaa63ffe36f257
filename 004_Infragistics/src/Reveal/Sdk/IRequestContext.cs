using System.Collections.Generic;

namespace Reveal.Sdk
{
  /// <summary>
  /// Build an IRequestContext from your prefered web framework
  /// For AspNet Core an example implementation will be:
  /// <code>
  /// public sealed class HttpContextAccessorRequestContextProvider : IRequestContextProvider
  /// {
  ///    private readonly IHttpContextAccessor httpContextAccessor;
  ///    
  ///    public HttpContextAccessorRequestContextProvider(IHttpContextAccessor httpContextAccessor) 
  ///    {
  ///      this.httpContextAccessor = httpContextAccessor;
  ///    }
  ///
  ///    public IRequestContext GetRequestContext() 
  ///    {
  ///      var user = this.httpContextAccessor.HttpContext.User;
  ///      return new RequestContext(user);
  ///    }
  /// }
  ///
  /// public sealed record Credentials;
  ///
  /// public sealed class RequestContext : IRequestContext 
  /// {
  ///   public string UserId { get; }
  ///   public Dictionary<string, object> Properties { get; }
  ///
  ///   public RequestContext(ClaimsPrincipal user) : this(new Credentials() {
  ///      Sub = user.FindFirstValue(ClaimTypes.NameIdentifier),
  ///      Email = user.FindFirstValue(ClaimTypes.Email)
  ///    })
  ///   {
  ///     
  ///   }
  ///
  ///   public RequestContext(Credentials credentials) {
  ///     this.UserId = credentials.Sub;
  ///   }
  /// }
  /// </code>
  /// </summary>
  public interface IRequestContext
  {
    /// <summary>
    /// Extra values carried with each request.
    /// </summary>
    Dictionary<string, object> Properties { get; }
    /// <summary>
    /// User identity, used to keep credentials and data sources apart between users.
    /// </summary>
    string UserId { get; }
  }

  /// <summary>
  /// Builds the request context for the current request, usually from the web framework.
  /// </summary>
  public interface IRequestContextProvider
  {
    IRequestContext GetRequestContext();
  }
}
