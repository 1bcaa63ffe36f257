/*
 * Wraps a NativeRandomUtility created per generator and forwards Next(min, max) to it unchanged.
 */
namespace Infragistics
{
    public class RandomNumberGenerator
    {
        private NativeRandomUtility _util;

        public RandomNumberGenerator()
        {
            this._util = new NativeRandomUtility();
        }

        public int Next(int min, int max)
        {
            return this._util.Next(min, max);
        }
    }
}
