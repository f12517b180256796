using System;

namespace TiledMax
{
    /// <summary>
    /// Represents a loading log.
    /// </summary>
    public class LoadingLog
    {
        private bool _successful;
        private Exception _ex;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="LoadingLog"/> is successful.
        /// </summary>
        /// <value><c>true</c> if successful; otherwise, <c>false</c>.</value>
        public bool Successful
        {
            get { return _successful; }
            set { _successful = value; }
        }
        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>The error.</value>
        public Exception Error
        {
            get { return _ex; }
            set { _ex = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadingLog"/> class.
        /// </summary>
        /// <param name="successful">if set to <c>true</c> [successful].</param>
        /// <param name="ex">The ex.</param>
        public LoadingLog(bool successful, Exception ex)
        {
            Successful = successful;
            Error = ex;
        }
    }
}
