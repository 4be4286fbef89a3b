// Stand-in for ILRuntime's generated CLR bindings (ILRuntime.Runtime.Generated), its LitJson redirection
// (JsonMapper.RegisterILRuntimeCLRRedirection, here a static extension member on the real LitJson package)
// and its object extension ToInt32 (ILRuntime.Runtime). Registrations are kept in the AppDomain's Bindings list.
using System;
using LitJson;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.Runtime.Generated
{
    public static class CLRBindings
    {
        public static void Initialize(AppDomain app) => app.Bindings.Add("CLRBindings");
    }

    public static class ManualBinding_UnityEngine_GameObject
    {
        public static void Register(AppDomain app) => app.Bindings.Add("ManualBinding_UnityEngine_GameObject");
    }
}

namespace ILRuntime.Runtime
{
    public static class Extensions
    {
        public static int ToInt32(this object obj) => Convert.ToInt32(obj);
    }
}

// In the AppDomain's namespace, which the caller imports (it does not import LitJson).
namespace ILRuntime.Runtime.Enviorment
{
    public static class JsonMapperILRuntime
    {
        extension(JsonMapper)
        {
            public static void RegisterILRuntimeCLRRedirection(AppDomain appdomain) => appdomain.Bindings.Add("LitJson.JsonMapper");
        }
    }
}
