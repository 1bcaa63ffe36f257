/*
 * Wraps a TaskHandle so it can be used where a RequestBase is expected, with Cancel forwarded to
 * the handle.
 */
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer
  {
  public class RequestTaskHandleAdapter : RequestBase
    {
    private readonly TaskHandle _handle;

    /// <summary>
    /// Returns null for a null handle instead of building an adapter around nothing.
    /// </summary>
    public static RequestTaskHandleAdapter Adapt ( TaskHandle handle )
      {
      if (handle == null)
        {
        return null;
        }
      return new RequestTaskHandleAdapter(handle);
      }

    public RequestTaskHandleAdapter ( TaskHandle handle )
      {
      _handle = handle;
      }

    public override void Cancel ()
      {
      _handle.Cancel();
      }

    public override void Execute ()
      {
      }
    }
  }
