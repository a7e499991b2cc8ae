/*
 * Keyboard locales, where ENGLISH is 0 and so is the default value.
 */
namespace CSProxy
{
    public enum KBLocale
    {        
        ENGLISH = 0,
        FRENCH = 1,        
    }
}
