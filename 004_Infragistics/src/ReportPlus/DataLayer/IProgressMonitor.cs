/*
 * Reports progress in named phases, where the maximum and the current progress are optional
 * integers.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IProgressMonitor {
        void BeginPhase(String name, Int32? maxProgress);
        void ProgressInPhase(String message, Int32? progress);
        void EndPhase(String message);
    }
}
