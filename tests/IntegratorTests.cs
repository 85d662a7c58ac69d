using System;
using UnityEngine;
using Xunit;

public class IntegratorTests
{
    [Fact]
    public void IntegrateRKTakesOneRungeKuttaStepForFloatsAndVectors()
    {
        // dy/dt = y from 1 over 0.1: k = 1, 1.05, 1.0525, 1.10525, so 1 + 0.1 * 6.31025 / 6.
        object y = Integrator.IntegrateRK(new Func<float, float>(v => v), 1f, 0.1f);
        Assert.Equal(1.10517083f, (float)y, 5);

        // dv/dt = -v over 0.5: stages 1, 0.75, 0.8125, 0.59375 of -v0, so v0 * (1 - 4.71875 / 12).
        var v = (Vector3)Integrator.IntegrateRK(new Func<Vector3, Vector3>(p => -p), new Vector3(2, 0, -4), 0.5f);
        Assert.Equal(1.21354167f, v.x, 5);
        Assert.Equal(0f, v.y, 5);
        Assert.Equal(-2.42708333f, v.z, 5);
    }
}
