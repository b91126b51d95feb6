// Stand-in for the native web view plug-in (VoxelBusters.NativePlugins), which is not to be had here:
// a device view that keeps its page and whether it is shown, and prints one line a call. Hide is the
// user closing it.
using System;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public class WebView : MonoBehaviour
    {
        public static event Action<WebView> DidHideEvent;

        public string url;
        public bool isShowing;

        public void ClearCache() => Debug.Log("WebView.ClearCache");

        public void Show()
        {
            isShowing = true;
            Debug.Log("WebView.Show");
        }

        public void LoadRequest(string url)
        {
            this.url = url;
            Debug.Log("WebView.LoadRequest " + url);
        }

        public void Hide()
        {
            isShowing = false;
            Debug.Log("WebView.Hide");
            DidHideEvent?.Invoke(this);
        }
    }
}

// The plug-in's utility namespace, which ShowArticle imports; nothing in it is called.
namespace VoxelBusters.Utility { }
