/*
 * Reports the current Windows user's security identifier string and runs work under other
 * credentials when both a user and a domain are given on Windows; otherwise the work runs as the
 * current identity.
 */
using System;
using System.Security.Principal;
using System.Threading.Tasks;
namespace Infragistics.ReportPlus.DataLayer{public class ImpersonationService:IImpersonationService{public string GetCurrentUserName(){string userName=null;if(IsOSPlatformWindows()){userName=WindowsIdentity.GetCurrent()?.User?.Value;}if(userName==null){userName="anonymous";}return userName;}
public bool IsImpersonationSupported(){return IsOSPlatformWindows();}
private static bool IsOSPlatformWindows(){return System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows);}
/// <summary>
/// The block is wrapped in a function that returns a discarded false, so it can share the generic
/// path.
/// </summary>
public void RunImpersonated(AuthenticationCredentials credentials,ExecutionBlock block){RunImpersonatedInternal(credentials,()=>{block();return false;});}
/// <summary>
/// Impersonation happens only when user and domain are both non-empty and the platform is Windows;
/// null credentials fall through to a direct call.
/// </summary>
private T RunImpersonatedInternal<T>(AuthenticationCredentials credentials,Func<T>someTask){string user=credentials?.User;string domain=credentials?.Domain;if(!string.IsNullOrEmpty(user)&&!string.IsNullOrEmpty(domain)&&IsImpersonationSupported()){return Impersonation.Impersonation.RunImpersonated(user,domain,credentials.Password,someTask);}return someTask();}
public Task<T> RunImpersonated<T>(AuthenticationCredentials credentials,Func<Task<T>>someTask){return RunImpersonatedInternal(credentials,someTask);}}}
