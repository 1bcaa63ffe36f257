/*
 * Provides a base for record handlers that load and save one record type each. It also hands out
 * one shared handler instance per record type through a per-thread cache. Subclasses implement
 * synchronous Load and Save against the load or save manager. The asynchronous variants are
 * opt-in: by default they report no support and return no work item. GetBiffRecord looks in the
 * cache first and calls the supplied factory only on a miss, so the factory runs at most once per
 * type per thread.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.Serialization
{
    internal abstract class BiffRecordBase<RecordTypeEnum, LoadContextType, SaveContextType>
        where LoadContextType : WorkbookLoadManager
        where SaveContextType : WorkbookSaveManager
    {
        /// <summary>
        /// Because of ThreadStatic, each thread has its own dictionary and the field starts null on
        /// every thread, which is why Records creates it lazily instead of using a field
        /// initializer.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<RecordTypeEnum, BiffRecordBase<RecordTypeEnum, LoadContextType, SaveContextType>> records;

        public abstract void Load(LoadContextType manager);
        public abstract void Save(SaveContextType manager);

        public virtual bool IsAsyncLoadingSupported
        {
            get 
            {
                return false;
            }
        }

        /// <summary>
        /// By default no asynchronous work item is produced, so a null result here goes with
        /// IsAsyncLoadingSupported returning false.
        /// </summary>
        public virtual WorkItem LoadAsync(LoadContextType manager)
        { 
            return null;
        }   
        public virtual WorkItem SaveAsync(SaveContextType manager)
        {
            return null;
        }

        public abstract RecordTypeEnum Type{ get;}
        public delegate BiffRecordBase<RecordTypeEnum, LoadContextType, SaveContextType> CreateBiffRecordDelegate(RecordTypeEnum type);
        private static Dictionary<RecordTypeEnum, BiffRecordBase<RecordTypeEnum, LoadContextType, SaveContextType>> Records
        {
            get
            {
                if (records == null)
                    records = new Dictionary<RecordTypeEnum, BiffRecordBase<RecordTypeEnum, LoadContextType, SaveContextType>>();
                return records;
            }
        }

        public static BiffRecordBase<RecordTypeEnum, LoadContextType, SaveContextType> GetBiffRecord(RecordTypeEnum type, CreateBiffRecordDelegate createBiffRecord)
        {
            BiffRecordBase<RecordTypeEnum, LoadContextType, SaveContextType> result;
            if (Records.TryGetValue(type, out result))
            {
                return result;
            }

            // The factory result is cached without checks, so later calls for the same type on
            // this thread return that same instance.
            result = createBiffRecord(type);
            Records.Add(type, result);
            return result;
        }
    }
}
