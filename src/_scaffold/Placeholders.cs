// TEMPORARY scaffold: placeholders so the whole program compiles while the real pieces are
// written. Each piece's author deletes its placeholder here when the real one lands.
using System;
using System.Data;
using System.Windows.Forms;

namespace ELVELIA
{
    // PLACEHOLDER small forms (issue 6)
    public class Form4 : Form { }
    public class Form6 : Form { }
    public class Form7 : Form { }
    public class frmEmail : Form { public bool okbutton; }

    // PLACEHOLDER frmConfig designer (issue 5)
    public partial class frmConfig
    {
        private void InitializeComponent() { }
        private void FillTheMonoRanges(bool reset) { }
        private void FillTheColorRanges(bool reset) { }
        private void FillTheCyanRanges(bool reset) { }
    }

    // PLACEHOLDER main form designer (issue 7)
    // Creates every designer field by reflection, then runs the designer parts, so the form can
    // be opened while the real InitializeComponent is written.
    public partial class frmCostAppHome
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            foreach (var f in GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
                if (f.GetValue(this) == null && typeof(System.ComponentModel.IComponent).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(this, Activator.CreateInstance(f.FieldType));
            InitializeComponentPart3();
            InitializeComponentPart4();
        }
        // PLACEHOLDER for the lost tail of the designer code (helper "designer B")
        private void InitializeComponentPart4() { }
    }
}
