// Stand-in for ILRuntime's demo glue that UIRoot registers: the cross-binding adaptors MonoBehaviourAdapter,
// CoroutineAdapter and ILRuntimeDemo.TestClassBaseAdapter, and the value-type binder Vector3Binder.
using ILRuntime.Runtime.Enviorment;
using UnityEngine;

public class MonoBehaviourAdapter : CrossBindingAdaptor { }

public class CoroutineAdapter : CrossBindingAdaptor { }

public class Vector3Binder : ValueTypeBinder<Vector3> { }

namespace ILRuntimeDemo
{
    public class TestClassBaseAdapter : CrossBindingAdaptor { }
}
