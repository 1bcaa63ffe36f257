namespace Infragistics.Documents.Core.MsoCrypto
{
    using System;
    using System.IO;

    /// <summary>
    /// A class for transforming in place.
    /// </summary>
    internal abstract class InPlaceTransform
    {
        /// <summary>
        /// Null object whose TransformCore changes nothing.
        /// </summary>
        private sealed class NoTransformImpl : InPlaceTransform
        {
            protected override void TransformCore(long streamPosition, byte[] buffer, int offset, int count)
            {
            }
        }

        /// <summary>
        /// ThreadStatic field initializers run only on the first thread, so each thread's instance
        /// is created lazily in the getter.
        /// </summary>
        [ThreadStatic]
        private static InPlaceTransform _noTransform;

        /// <summary>
        /// Suspend and resume calls nest, and transformations run only while this count is zero.
        /// </summary>
        private int _suspendEncryptionCount;

        /// <summary>
        /// Gets the no transform instance per thread.
        /// </summary>
        /// <value>The no transform.</value>
        public static InPlaceTransform NoTransform
        {
            get
            {
                if (_noTransform == null)
                {
                    _noTransform = new NoTransformImpl();
                }

                return _noTransform;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is encryption suspended.
        /// </summary>
        public bool IsEncryptionSuspended
        {
            get { return _suspendEncryptionCount > 0; }
        }

        public virtual void OnPostProcessComplete()
        {
        }

        /// <summary>
        /// Gets a value indicating whether this instance supports post processing blocks.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance supports post processing blocks; otherwise, <c>false</c>.
        /// </value>
        public virtual bool SupportsPostProcessingBlocks
        {
            get { return false; }
        }

        /// <summary>
        /// Skipped while suspended, like Transform.
        /// </summary>
        public void PostProcessBlock(Stream stream, int blockLength)
        {
            if (IsEncryptionSuspended)
            {
                return;
            }

            PostProcessBlockCore(stream, blockLength);
        }

        protected virtual void PostProcessBlockCore(Stream stream, int blockLength)
        {
        }

        public void ResumeTransformations()
        {
            // Extra resumes are ignored, so the count never goes negative.
            if (_suspendEncryptionCount == 0)
            {
                return;
            }

            _suspendEncryptionCount--;
        }

        public virtual void SetCurrentBlockLength(int blockLength)
        {
        }

        public void SuspendTransformations()
        {
            _suspendEncryptionCount++;
        }

        /// <summary>
        /// Transforms the data and writes it to stream.
        /// </summary>
        /// <param name="streamPosition">The position.</param>
        /// <param name="buffer">The data.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="count">The number of bytes to use.</param>
        public void Transform(long streamPosition, byte[] buffer, int offset, int count)
        {
            // While suspended the buffer passes through unchanged.
            if (IsEncryptionSuspended)
            {
                return;
            }

            TransformCore(streamPosition, buffer, offset, count);
        }

        /// <summary>
        /// Transforms the data and writes it to stream.
        /// </summary>
        /// <param name="streamPosition">The position.</param>
        /// <param name="buffer">The data.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="count">The number of bytes to use.</param>
        protected abstract void TransformCore(long streamPosition, byte[] buffer, int offset, int count);
    }
}
