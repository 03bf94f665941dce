/*
 * A panel that paints entirely in WM_PAINT through an off-screen buffer, so redraws do not
 * flicker.
 */
using System.Windows.Forms;

namespace daltavik.Controls.EditControls
{
	public partial class DoubleBufferedPanel : Panel
	{
		public DoubleBufferedPanel() : base()
		{
			InitializeComponent();
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}
	}
}
