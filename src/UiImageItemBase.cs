/*
 * Base for sign items; each virtual hook does nothing, returning false or null.
 */
using UnityEngine;

public class UIImageItemBase:MonoBehaviour {

    public virtual  void UIUpdate() {

    }

    public virtual bool OnClickThing(bool ishide=false) {
        return false;
    }

    public virtual Transform GetFatherTransformPositiom() {
        return null;
    }
}
