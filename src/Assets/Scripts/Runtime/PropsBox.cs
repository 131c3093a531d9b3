/*
 * Movable box that reacts to triggers. It jumps between transporter points, and it holds
 * TRANSPORT_OPEN1 switches on only while it overlaps them.
 */
using UnityEngine;
public class PropsBox : PropsBase
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        print(collision.gameObject.name); 
        if (collision.gameObject.tag.Equals(PropsType.TRANSPORT.ToString()))
        {
            // The collider's parent must carry the PropsTransport. The box then moves to the
            // paired point and is pushed left at 3 units per second.
            var props = collision.transform.parent.GetComponent<PropsTransport>();
            transform.position = props.OnTransport(collision.gameObject);
            GetComponent<Rigidbody2D>().velocity = Vector2.left*3;
        }
        if (collision.tag.Equals("TRANSPORT_OPEN1"))
        {
            collision.transform.parent.GetComponent<PropsOpen1>().OnEventCallBack(true);
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("TRANSPORT_OPEN1"))
        {
            collision.transform.parent.GetComponent<PropsOpen1>().OnEventCallBack(false);
        }
    }
}
