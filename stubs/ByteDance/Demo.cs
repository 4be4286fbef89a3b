// Stands in for the helper types of the ad SDK's Unity demo that the game's ad demos use: the lazy
// singleton base, the dispatcher interface, the toast display (a toast goes to the log, the display's
// stand-in) and the demo's log.
using StandIn;
using UnityEngine;

namespace ByteDance.Union
{
    public class Singeton<T> where T : class, new()
    {
        static T instance;
        static Singeton() { Player.OnReset += () => instance = null; }
        public static T Instance => instance ??= new T();
    }

    public interface IFunctionDispatcher
    {
        void FunctionDispatch(string itemNameId);
    }

    public class ToastManager : Singeton<ToastManager>
    {
        public void ShowToast(string message) => Debug.Log("Toast: " + message);
    }

    public static class Log
    {
        public static void D(string message) => Debug.Log(message);
        public static void E(string message) => Debug.LogError(message);
    }
}
