using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zalridex.SimMSdataImport;

namespace Zalridex.Tests
{
    public class DataJobTests
    {
        [Fact]
        public void AddMetaboliteFileShowsValuesAndSampleInformation()
        {
            using (Form1 form = Ui.Open())
            {
                Ui.Load(form, "Metabolite", "metabolite_quant.csv");
                Assert.Equal(new[] { "Add Data Result" }, Ui.Boxes);
                Assert.Equal("1234", Ui.Cell(form, "1", "control:run01.qgd"));
                Assert.Equal("S2", Ui.Cell(form, "(Sample ID)", "treated:run03.qgd"));
                Assert.Equal("6", Ui.Cell(form, "(time course)", "treated:run04.qgd"));
            }
        }
    }
}
