/*
 * Hands out one shared AsyncObjectRetainer through CreateRetainer, since the constructor is
 * private; RetainObject and StopRetainingObject accept an object and do nothing with it.
 */
namespace Infragistics.ReportPlus.DataLayer.Engine.Util
{
    public class AsyncObjectRetainer
    {
        private static AsyncObjectRetainer DefaultRetainer = new AsyncObjectRetainer();

        public static AsyncObjectRetainer CreateRetainer()
        {
            return DefaultRetainer;
        }

        AsyncObjectRetainer() 
        {
           
        }

        public void RetainObject(object objToTrack)
        {
        }

        public void StopRetainingObject(object targetObject)
        {
        }

    }
}
