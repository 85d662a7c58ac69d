using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Integrator : MonoBehaviour
{
    [DuckTyped()]
    public static object IntegrateRK(object integrand, object initialPoint, float timeStep)
    {
        object val = RuntimeServices.InvokeCallable(integrand, new object[] { initialPoint });
        object obj = RuntimeServices.InvokeBinaryOperator("op_Addition", initialPoint,
            RuntimeServices.InvokeBinaryOperator("op_Multiply", val, timeStep / 2f));
        object val2 = RuntimeServices.InvokeCallable(integrand, new object[] { obj });
        object obj2 = RuntimeServices.InvokeBinaryOperator("op_Addition", initialPoint,
            RuntimeServices.InvokeBinaryOperator("op_Multiply", val2, timeStep / 2f));
        object val3 = RuntimeServices.InvokeCallable(integrand, new object[] { obj2 });
        object obj3 = RuntimeServices.InvokeBinaryOperator("op_Addition", initialPoint,
            RuntimeServices.InvokeBinaryOperator("op_Multiply", val3, timeStep));
        object val4 = RuntimeServices.InvokeCallable(integrand, new object[] { obj3 });
        float num = timeStep / 6f;
        object sum = RuntimeServices.InvokeBinaryOperator("op_Addition", val,
            RuntimeServices.InvokeBinaryOperator("op_Multiply", val2, 2));
        sum = RuntimeServices.InvokeBinaryOperator("op_Addition", sum,
            RuntimeServices.InvokeBinaryOperator("op_Multiply", val3, 2));
        sum = RuntimeServices.InvokeBinaryOperator("op_Addition", sum, val4);
        return RuntimeServices.InvokeBinaryOperator("op_Addition", initialPoint,
            RuntimeServices.InvokeBinaryOperator("op_Multiply", sum, num));
    }

    public virtual void Main() { }
}
