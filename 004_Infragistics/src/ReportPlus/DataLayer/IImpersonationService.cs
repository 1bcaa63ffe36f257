/*
 * Runs work under given credentials, either an ExecutionBlock or a function returning Task<T>. It
 * also reports the current user name and whether impersonation is supported.
 */
using System;
using System.Threading.Tasks;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IImpersonationService {
        String GetCurrentUserName();
        Boolean IsImpersonationSupported();
        void RunImpersonated(AuthenticationCredentials credentials, ExecutionBlock block);
        Task<T> RunImpersonated<T>(AuthenticationCredentials credentials, Func<Task<T>> someTask);
    }
}
