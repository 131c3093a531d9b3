/*
 * Eases the camera each LateUpdate toward a point 1.5 units above GameUI's current player, keeping
 * x at 0 and z at -10.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private Camera cameraFollow;
    GameUI gameUI;
    float offset;
    public float smooth;
    private void Awake()
    {
        cameraFollow = GetComponent<Camera>();
        gameUI = FindObjectOfType<GameUI>();
    }
    private void LateUpdate()
    {
        offset = cameraFollow.transform.position.y - gameUI.curPlayer.transform.position.y ;
        // The camera moves only outside a ±1.5 band: camera y 5 and player y 3 give offset 2, so
        // it lerps toward y 4.5 at rate deltaTime times smooth.
        if (offset > 1.5)
        {
            cameraFollow.transform.position = Vector3.Lerp(this.transform.position, new Vector3(0, gameUI.curPlayer.transform.position.y+ 1.5f, -10),Time.deltaTime*smooth);
        }
        else if(offset < -1.5)
        {
            cameraFollow.transform.position = Vector3.Lerp(this.transform.position, new Vector3(0, gameUI.curPlayer.transform.position.y+ 1.5f, -10), Time.deltaTime * smooth);
        }
    }
}
