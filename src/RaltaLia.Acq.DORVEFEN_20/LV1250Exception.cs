///
/// Classe exception specifique associée au 1250
///
using System;

namespace RaltaLia.Acq.DORVEFEN_20
{
    [Serializable]
    public class LV1250Exception : Exception
    {
        /// <summary>
        /// Code can be set after construction as well as through either constructor.
        /// </summary>
        private ErrorCode1250 code;
       
        public ErrorCode1250 Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// With no message, the base Exception supplies its default text.
        /// </summary>
        public LV1250Exception(ErrorCode1250 code)
        {
            this.code = code;
        }

        public LV1250Exception(ErrorCode1250 code, string msg) : base(msg)
        {
            this.code = code;
        }
    }
}
