// The light cylinders through the example's Cilindros scene: each button turns its cylinders, wrapping 0..7.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CilindrosTests
{
    /// <summary>
    /// Cylinders 0 to 3, read left to right and joined by spaces.
    /// </summary>
    static string Texts() =>
        string.Join(" ", Enumerable.Range(0, 4).Select(n => Host.Find($"LuzCilindro/Cylinder_{n}/Text").GetComponent<Text>().text));

    [Fact]
    public void EachButtonTurnsItsCylinders()
    {
        Play.Load("Cilindros");
        // The reading before any press comes first, then one reading after each press: nine in
        // all.
        var seen = new[] { Texts() }.Concat(new[] { "Up_0", "Down_1", "Up_2", "Down_3", "Down_0", "Up_1", "Down_2", "Up_3" }
            .Select(b => { Commands.Run("press " + b); return Texts(); }));
        // Down_1 wraps cylinder 2 from 7 to 0, Up_3 back from 0 to 7.
        Assert.Equal(new[] { "4 2 7 1", "5 3 7 1", "6 2 0 1", "6 3 1 2", "6 3 2 1", "5 2 2 1", "4 3 1 1", "4 2 0 0", "4 2 7 1" }, seen);
        Assert.Empty(Host.Exceptions);
    }
}
