using System;
using System.Runtime.Serialization;
namespace WellaFen.RennoVik.Utilities.SharpZipLib
{
    /// <summary>
    /// The common base for the archive exceptions, so callers can catch one type. Serializable
    /// together with the protected (info, context) constructor lets instances cross serialization;
    /// subclasses keep both.
    /// </summary>
    [Serializable]
    public class SharpZipBaseException : ApplicationException 
    {
        #region Constructors

        /// <summary>
        /// Deserialization constructor 
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/> for this constructor</param>
        /// <param name="context"><see cref="StreamingContext"/> for this constructor</param>
        protected SharpZipBaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Initialise a new instance of the SharpZipBaseException class.
        /// </summary>
        public SharpZipBaseException() 
            : base()
        {
        }
        
        /// <summary>
        /// Initialise a new instance of the SharpZipBaseException class with a specified error message.
        /// </summary>
        /// <param name="message">A message describing the exception.</param>
        public SharpZipBaseException(string message) 
            : base(message)
        {
        }
        
        /// <summary>
        /// Initialise a new instance of the SharpZipBaseException class with a specified error message 
        /// and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">A message describing the exception.</param>
        /// <param name="innerException">The inner exception</param>
        public SharpZipBaseException(string message, Exception innerException) 
            : base(message, innerException)
        {
        }
        #endregion
    }
}
