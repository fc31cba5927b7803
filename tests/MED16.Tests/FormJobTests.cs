using System;
using System.Windows.Forms;
using MelleVik;
using Xunit;

namespace MED16.Tests
{
    public class FormJobTests
    {
        [Fact]
        public void StartAppliesTheLastPatterns()
        {
            using (MED16Form form = FormAccess.Open())
            {
                PulseParameters step1 = form.Get<PulseParameters>("Step1PP");
                Assert.Equal(1, step1.S1ChAddNum);
                Assert.Equal(2000, step1.PulseAmplitudeAry.Length);
                Assert.Equal(-10f, step1.PulseAmplitudeAry[0]);
            }
        }
    }
}
