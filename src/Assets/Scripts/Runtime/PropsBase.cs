/*
 * Base for props that tag their child colliders with their PropsType name on Awake and can enable
 * or disable all of those colliders together.
 */
using UnityEngine;
public class PropsBase : MonoBehaviour
{
    public PropsType curType;
    public Collider2D[] collider2Ds;
    public void Awake()
    {
        Init();
    }
    protected void Init()
    {
        collider2Ds = GetComponentsInChildren<Collider2D>();
        if (collider2Ds == null) return;
        if (collider2Ds.Length.Equals(0)) return;
        for (int i = 0; i < collider2Ds.Length; i++)
        {
            // The tag is the enum name, e.g. PropsType.TRANSPORT gives "TRANSPORT", which PropsBox
            // compares against.
            collider2Ds[i].tag = curType.ToString();
        }
    }
    protected void isCollider2DEnable(bool value)
    {
        for (int i = 0; i < collider2Ds.Length; i++)
        {
            collider2Ds[i].enabled = value;
        }
    }
}
