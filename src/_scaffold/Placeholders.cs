// TEMPORARY scaffold: placeholders so the whole program compiles while the real pieces are
// written. Each piece's author deletes its placeholder here when the real one lands.
using System;
using System.Data;
using System.Windows.Forms;

namespace ELVELIA
{
    // PLACEHOLDER frmConfig designer (issue 5)
    public partial class frmConfig
    {
        private void InitializeComponent() { }
        private void FillTheMonoRanges(bool reset) { }
        private void FillTheColorRanges(bool reset) { }
        private void FillTheCyanRanges(bool reset) { }
    }
}
