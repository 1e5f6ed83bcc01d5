using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spins this object around its Z axis at the speed set in the editor.
/// </summary>
public class loadingRotate : MonoBehaviour
{
    public float speed;   //회전속도


    private Transform trs;

    // Use this for initialization
    void Start()
    {
        trs = GetComponent<Transform>();  //트랜스폼 컴포넌트 받기
    }

    // Update is called once per frame
    void Update()
    {
        // Adding speed times deltaTime keeps the turn rate frame-rate independent, in degrees per
        // second around Z.
        trs.eulerAngles += new UnityEngine.Vector3(0, 0, speed * Time.deltaTime); //로테이션을 계속해줌
    }
}
