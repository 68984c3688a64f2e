namespace EasyLearn.Game {
    /// <summary>
    /// Thrown if the ASynchronousOperation is called while it is in progress.
    /// </summary>
    public class AlreadyRunningException : System.ApplicationException {
        /// <summary>
        /// Carries a fixed message and no inner exception.
        /// </summary>
        public AlreadyRunningException ()
            : base ("Asynchronous operation already running") {}
    }
}
