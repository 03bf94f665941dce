using System;
using System.Windows.Forms;
using daltavik.Controls;
using PublicUntility;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void Smoke()
    {
        Assert.Equal(10003, RegistInfo.NativeMethods.CheckRegCode("a", "b"));
        var f = new Form();
        var m = new CustomMenu();
        f.Controls.Add(m);
        f.Show();
        Application.DoEvents();
        Assert.True(true);
        f.Close();
    }
}
public class Smoke2 {
    [Fact]
    public void Vc() { Assert.Equal(0L, daltavik.Controls.ffPlayer.NativeMethods.DvdMark_GetDuration()); Assert.Equal(0, PublicUntility.Interface.Rec_IsDeviceReady()); }
}
