/*
 * Exception carrying an ErrorCode1250 value, either given directly or converted from a lower-level
 * DORVEFEN_10Exception.
 */
using RaltaLia.DORVEFEN_10;
using System;

namespace RaltaLia.Acq.DORVEFEN_10
{
    [Serializable]
    public class LV1250Exception : Exception
    {
        #region Propriétés

        private ErrorCode1250 code;

        public ErrorCode1250 Code
        {
            get { return code; }
            set { code = value; }
        }

        #endregion Propriétés

        #region Ctor(s)

        internal LV1250Exception(DORVEFEN_10Exception exception)
            : base(exception.Message, exception.InnerException)
        {
            // The conversion is a numeric cast, so ErrorType maps to the enum member with the same
            // integer value.
            code = (ErrorCode1250)exception.ErrorType;
        }

        public LV1250Exception(ErrorCode1250 code)
        {
            this.code = code;
        }

        public LV1250Exception(ErrorCode1250 code, string msg)
        : base(msg)
        {
            this.code = code;
        }

        #endregion Ctor(s)
    }
}
