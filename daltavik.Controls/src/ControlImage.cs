using System.Drawing;

namespace CustControls
{
    /// <summary>
    /// The images of a list item or of one of its buttons: Default when normal, MouseEnter when
    /// hovered and MouseDown when selected.
    /// </summary>
    public class ControlImage
    {
        public Image Default { get; set; }
        public Image MouseEnter { get; set; }
        public Image MouseDown { get; set; }
    }

    /// <summary>
    /// The images of a checked NewRadioButton, one for each state of NewRadioButton.BtnBmp.
    /// </summary>
    public class ControlImageA
    {
        public Bitmap Normal { get; set; }
        public Bitmap MouseOn { get; set; }
        public Bitmap MouseDown { get; set; }
        public Bitmap Disabled { get; set; }
    }

    /// <summary>
    /// The same four images for an unchecked NewRadioButton.
    /// </summary>
    public class ControlImageB : ControlImageA
    {
    }
}
