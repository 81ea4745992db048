/*
 * Holds two public string fields, HomePage and fc, with no behavior.
 */
namespace Galdezo.Obfuscator
{
    public class q
    {
        public string HomePage;
        public string fc;
    }
}
