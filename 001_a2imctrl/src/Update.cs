/*
 * Upgrades an element in place, with each method applying one version step.
 */
using System.Windows.Forms;
using a2i2m.element_manager;
using a2i2m.system;

namespace a2im_ctrl
{
    public class Update
    {
        /// <summary>
        /// Adds a Status entry and sets it to empty.
        /// </summary>
        public static void From1To2(HRElementImpl oldElem)
        {
            // This is the change in version 2
            oldElem.AddEntry(null, "HRE/Common/AttachmentList", "Status", "wns");
            oldElem.SetEntryValueAt("HRE/Common/Status", "");
        }

        /// <summary>
        /// Leaves the element unchanged.
        /// </summary>
        public static void From2To3(HRElementImpl oldElem)
        {
        }
    }
}
