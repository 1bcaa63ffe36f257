/*
 * Holds one DDE item, its name and three flags, as public readonly fields set once by the
 * constructor and never changed afterwards.
 */
namespace Infragistics.Documents.Excel.Serialization
{
    internal class DdeItem
    {
        public readonly bool Advise;
        public readonly bool Ole;
        public readonly string Name;
        public readonly bool PreferPic;

        public DdeItem(string name, bool ole, bool advise, bool preferPic)
        {
            Name = name;
            Ole = ole;
            Advise = advise;
            PreferPic = preferPic;
        }
    }
}
