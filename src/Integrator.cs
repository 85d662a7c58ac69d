/*
 * Advances one classical fourth-order Runge–Kutta step for any state type that supports addition
 * and scaling by a float or an integer, resolving those operators at run time through Boo's
 * RuntimeServices.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Integrator : MonoBehaviour
{
    /// <summary>
    /// The integrand must take one state argument and return a value that the operators accept;
    /// mismatches show up only at run time.
    /// </summary>
    [DuckTyped()]
    public static object IntegrateRK(object integrand, object initialPoint, float timeStep)
    {
        // k1 to k4 sample the derivative at the start, at two midpoints and at the full-step
        // endpoint, and each point after the first is predicted from the previous sample.
        object k1 = RuntimeServices.InvokeCallable(integrand, new object[] { initialPoint });
        object firstMidpoint = RuntimeServices.InvokeBinaryOperator("op_Addition", initialPoint,
            RuntimeServices.InvokeBinaryOperator("op_Multiply", k1, timeStep / 2f));
        object k2 = RuntimeServices.InvokeCallable(integrand, new object[] { firstMidpoint });
        object secondMidpoint = RuntimeServices.InvokeBinaryOperator("op_Addition", initialPoint,
            RuntimeServices.InvokeBinaryOperator("op_Multiply", k2, timeStep / 2f));
        object k3 = RuntimeServices.InvokeCallable(integrand, new object[] { secondMidpoint });
        object endpoint = RuntimeServices.InvokeBinaryOperator("op_Addition", initialPoint,
            RuntimeServices.InvokeBinaryOperator("op_Multiply", k3, timeStep));
        object k4 = RuntimeServices.InvokeCallable(integrand, new object[] { endpoint });
        // The result is initialPoint + timeStep/6 × (k1 + 2k2 + 2k3 + k4): a constant integrand of
        // 1 with timeStep 0.6 gives initialPoint + 0.1 × 6, that is initialPoint + 0.6.
        float sixthStep = timeStep / 6f;
        object sum = RuntimeServices.InvokeBinaryOperator("op_Addition", k1,
            RuntimeServices.InvokeBinaryOperator("op_Multiply", k2, 2));
        sum = RuntimeServices.InvokeBinaryOperator("op_Addition", sum,
            RuntimeServices.InvokeBinaryOperator("op_Multiply", k3, 2));
        sum = RuntimeServices.InvokeBinaryOperator("op_Addition", sum, k4);
        return RuntimeServices.InvokeBinaryOperator("op_Addition", initialPoint,
            RuntimeServices.InvokeBinaryOperator("op_Multiply", sum, sixthStep));
    }
}
