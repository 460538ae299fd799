/*
 * Common base for dialogs, holding a dialog id and an IsHiding flag that Setup and HideDialog set
 * to true. Subclasses override WalkIn, WalkOut and HideDialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseDialog : CachedMonoBehaviour
{
    public DialogIndex dialogID;
    public bool IsHiding { get; protected set; }
    public List<Texture2D> texturesUnloadWhenDestroy;

    public virtual void Setup(DialogParams dialogParams)
    {
        IsHiding = true;
    }

    public virtual void WalkIn() { }
    public virtual void WalkOut() { }

    public virtual void HideDialog()
    {
        IsHiding = true;
    }

}
