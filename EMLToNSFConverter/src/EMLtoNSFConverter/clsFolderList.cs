/*
 * One folder of the source tree that ExportOSTtoPSTData exports: the tree node that shows it, whose
 * check mark selects it and whose full path names it.
 */
using System.Windows.Forms;

namespace EMLtoNSFConverter
{
    public class clsFolderList
    {
        public TreeNode TreeNode { get; set; }
    }
}
