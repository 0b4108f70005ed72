using System.Windows.Forms;

namespace SoldaNex.Forms
{
    /// <summary>
    /// Renderer of the side bar and the toolbar.
    /// </summary>
    public class SideBarRenderer : ToolStripProfessionalRenderer
    {
        public SideBarRenderer()
        {
            RoundedEdges = false;
        }
    }
}
