using System;

namespace Infragistics
{
    /// <summary>
    /// Base class abstraction offering basic retrieval capabilities for request objects
    /// </summary>
	public abstract class Request : RequestBase
	{
        private RequestSuccessBlock _successHandler;
        private RequestErrorBlock _errorHandler;
        private SessionRequestProgressUpdateBlock _progressBlock;
        private SessionRequestFileDownloadedBlock _downloaded;
        private int _retries;
        string _contextId;

		public Request(RequestSuccessBlock success, RequestErrorBlock error)
		{
			this._successHandler = success;
			this._errorHandler = error;
            this.ExecuteCallbacksOnMainThread = true;
                
		}

        public Request(String contextId, String requestKey, RequestSuccessBlock success, RequestErrorBlock error)
        {
            this._contextId = contextId;
            this.UniqueKey = requestKey;
            this._successHandler = success;
            this._errorHandler = error;
            this.ExecuteCallbacksOnMainThread = true;

        }

        public Request(String requestKey, RequestSuccessBlock success, RequestErrorBlock error)
        {
            this.UniqueKey = requestKey;
            this._successHandler = success;
            this._errorHandler = error;
            this.ExecuteCallbacksOnMainThread = true;

        }

        public Request(String contextId, String requestKey, RequestSuccessBlock success, RequestErrorBlock error, SessionRequestProgressUpdateBlock progress, SessionRequestFileDownloadedBlock downloaded)
        {
            this._contextId = contextId;
            this.UniqueKey = requestKey;
            this._successHandler = success;
            this._errorHandler = error;
            this.ExecuteCallbacksOnMainThread = true;
            this._progressBlock = progress;
            this._downloaded = downloaded;

        }

        public bool ExecuteCallbacksOnMainThread { get; set; }

        public String ContextId
        {
            get { return _contextId; }
        }

        /// <summary>
        /// Gets the current number of retryies for the request
        /// </summary>
        public int Retries
        {
            // Counts only calls made through Retry; the first Execute does not increase it.
            get { return _retries; }
        }

        /// <summary>
        /// Null means no size limit is passed to the underlying request.
        /// </summary>
        public long? MaxDownloadSize { get; set; }

        /// <returns>
		/// Helper method that allows the subclasses to notify that the request completed successfully.
		/// </returns>
        /// <param name="obj"></param>
		public virtual void Success(System.Object obj) {
            // Once canceled, a late success from the transport is swallowed so no handler runs
            // after Cancel.
            if (IsCanceled)
                return;

            if (_successHandler != null)
                _successHandler.Invoke(this, obj);
		}

	    /// <returns>
		/// Helper method that allows to process the error response.
		/// </returns>
        /// <param name="error"></param>
	    public virtual void Error(CloudError error) {
            // Errors arriving after Cancel are also swallowed, so a canceled request notifies
            // neither handler.
            if (IsCanceled)
                return;

            if (_errorHandler != null)
                _errorHandler.Invoke(this, error);
	    }

	    /// <returns>
		/// Gets the handler object invoked if the request is successful.
		/// </returns>
	    public virtual RequestSuccessBlock SuccessBlock {
		    get { return _successHandler; }
	    }

	    /// <returns>
		/// Gets the handler object invoked if the requests fails.
		/// </returns>
	    public virtual RequestErrorBlock ErrorBlock {
		    get { return _errorHandler; }
	    }

        /// <returns>
        /// Gets the progress handler object invoked to update the progress of the request.
        /// </returns>
	    public virtual SessionRequestProgressUpdateBlock ProgressBlock {
		    get { return _progressBlock; }
	    }

	    /// <returns>
		/// Gets the handler object invoked to notify file has been downloaded.
		/// </returns>
	    public virtual SessionRequestFileDownloadedBlock DownloadBlock {
		    get { return _downloaded; }
	    }

	    /// <summary>
		/// Sets the request handlers
		/// </summary>
		/// <param name="success">The success handler</param>
		/// <param name="error">The error handler</param>
		/// <param name="downloaded">The file download handler</param>
	    public virtual void SetBlocks(RequestSuccessBlock success, RequestErrorBlock error, SessionRequestFileDownloadedBlock downloaded) {
		    // The progress handler is kept; only success, error and download handlers are
		    // replaced.
		    this._successHandler = success;
		    this._errorHandler = error;
		    this._downloaded = downloaded;
	    }

        public override void Cancel()
        {
            // The flag is set before the canceled handler runs, so the handler and any late
            // callbacks see the request as canceled.
            IsCanceled = true;
            if (CanceledBlock != null)
                CanceledBlock.Invoke();
        }

        /// <summary>
		/// Executes the request again.
		/// </summary>
		public virtual void Retry() {
			// The counter goes up before executing again, so a handler reached from this Execute
			// already sees the new count.
			_retries++;
			Execute();
		}
	
        public string Identifier;

	    public string UniqueKey;

        public string NextToken { get; protected set; }

        /// <summary>
        /// Clears the next token from the request, especially after success reading the next continued set of results
        /// </summary>
        public void ClearNextToken()
        {
            this.NextToken = null;
        }
	}
}
