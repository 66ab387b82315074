using WellaFen.RennoVik.Controls;

namespace WellaFen.RennoVik.UIHexEdit
{
    /// <summary>
    /// A document open in the hex viewer.
    /// </summary>
    internal class DocumentInfo
    {
        public DocumentInfo(HexEdit hexEdit)
        {
            HexEdit = hexEdit;
        }

        public HexEdit HexEdit { get; private set; }
    }
}
