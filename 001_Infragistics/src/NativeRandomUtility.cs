/*
 * Wraps one Random instance; Next returns a value from min inclusive up to max exclusive, so
 * Next(1, 3) yields only 1 or 2.
 */
namespace Infragistics;

public class NativeRandomUtility
{
    private Random _r;

    public NativeRandomUtility()
    {
        _r = new Random();
    }

    public int Next(int min, int max)
    {
        if (null == _r)
        {
            _r = new Random();
        }

        return _r.Next(min, max);
    }
}
