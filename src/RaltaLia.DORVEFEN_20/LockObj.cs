/*
 * Defines a class whose instances keep a string passed in at construction.
 */
namespace RaltaLia.DORVEFEN_20
{
    public class LockObj
    {
        private string name;

        public LockObj(string Name)
        {
            name = Name;
        }
    }
}
