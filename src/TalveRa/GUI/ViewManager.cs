using System;
using System.Collections;
using PathologicalGames;
using UnityEngine;

namespace TalveRa.GUI
{
    /// <summary>
    /// Shows one view at a time, spawned from the "ViewManager" pool by its ViewIndex name, as DialogManager does for
    /// dialogs: the old view walks out and is despawned, the new one is set up with its params and walks in.
    /// </summary>
    public class ViewManager : SingletonMono<ViewManager>
    {
        public View currentView;
        public bool isloadedView;

        public static void SwitchView(ViewIndex viewIndex)
        {
            instance._SwitchView(viewIndex, null, null);
        }

        public static void SwitchView(ViewIndex viewIndex, object viewParams)
        {
            instance._SwitchView(viewIndex, viewParams, null);
        }

        public static void SwitchView(ViewIndex viewIndex, Action callback)
        {
            instance._SwitchView(viewIndex, null, callback);
        }

        public static void SwitchView(ViewIndex viewIndex, object viewParams, Action callback)
        {
            instance._SwitchView(viewIndex, viewParams, callback);
        }

        void _SwitchView(ViewIndex viewIndex, object viewParams, Action callback)
        {
            SpawnPool viewPool = PoolManager.Pools["ViewManager"];
            isloadedView = false;
            float walkTime = 0f;
            if (currentView != null)
            {
                currentView.PreWalkOut();
                walkTime = currentView.WalkOut();
                currentView.WalkedOut();
                viewPool.Despawn(currentView.transform_);
            }

            View view = viewPool.Spawn(viewIndex.ToString()).GetComponent<View>();
            view.transform_.SetParent(gameObject.transform);
            view.transform_.localScale = Vector3.one;
            view.transform_.localPosition = Vector3.zero;
            view.viewIndex = viewIndex;
            currentView = view;
            view.Setup(viewParams);
            view.PreWalkIn();
            walkTime = Mathf.Max(walkTime, view.WalkIn());
            StopCoroutine("ExecuteWalkedIn");
            StartCoroutine("ExecuteWalkedIn", new WalkedIn { time = walkTime, callback = callback });
        }

        class WalkedIn
        {
            public float time;
            public Action callback;
        }

        IEnumerator ExecuteWalkedIn(WalkedIn walkedIn)
        {
            if (walkedIn.time > 0) yield return new WaitForSecondsRealtime(walkedIn.time);
            isloadedView = true;
            if (walkedIn.callback != null) walkedIn.callback();
        }
    }
}
