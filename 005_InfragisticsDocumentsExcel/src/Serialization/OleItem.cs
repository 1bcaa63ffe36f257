/*
 * Holds one OLE item, its name and its icon, advise and picture-preference flags, as public
 * readonly fields fixed by the constructor.
 */
namespace Infragistics.Documents.Excel.Serialization
{
    internal class OleItem
    {
        public readonly bool Advise;
        public readonly bool Icon;
        public readonly string Name;
        public readonly bool PreferPic;

        public OleItem(string name, bool icon, bool advise, bool preferPic)
        {
            Name = name;
            Icon = icon;
            Advise = advise;
            PreferPic = preferPic;
        }
    }
}
