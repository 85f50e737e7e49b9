using UnityEngine;

/* 충돌 되었을 때 하는 일들 (1번 코드에서 ball에 붙여진 function)
 * 1) 범위 조정
 * 2) 바운드되었을 때 그림자 위치
 * 3) 공의 닿았을 때 가속(회전에 따라서 높이지고 낮아지고)
 */

public class BallOnCollisionEnter : MonoBehaviour
{
    public GameObject Shade; // 바운드 됐을 때 그림자
    private void OnCollisionEnter(Collision collision) // 다른것이 충돌되었을 때 부름
    {
        Vector3 pos = collision.contacts[0].point; // 공의 현재 충돌 위치
        // out이 아닌 경우 게임 영역 안에 공을 위치시킴 -- in out 구분
        if (SceneController.OUT == false) // OUT이 아니면 x좌표 조절
        {
            #region INorOUT
            // Only the shadow's position is clamped; the ball itself is never moved.
            pos.x = Mathf.Clamp(pos.x, -3.67f, 3.74f); // 왼쪽, 오른쪽 충돌 시 x 값 변경됨
            if(SceneController.isServe == true && SceneController.DIDANIMATED == true) // 공을 때리기 전이고 서브일 때 경기 영역 안쪽으로 튐
            {
                pos.z = Mathf.Clamp(pos.z, -6.13f, 6.13f);
                if(pos.z<0) // ball position < 0 상대방 자리
                {
                    pos.z = Mathf.Clamp(pos.z, -30f, 6.13f);
                }
                else // ball position > 0 내 자리
                {
                    pos.z = Mathf.Clamp(pos.z, -6.13f, 100f);
                }
                
            }
            #endregion
        } 
        
        // The shadow sits just above the floor whatever the contact height, tilted to match the
        // contact normal.
        pos.y = 0.01f; // 평면 shadow2이니까
        GameObject shadow = Instantiate(Shade, pos, Quaternion.FromToRotation
            (Vector3.up, collision.contacts[0].normal)); // 바운드 됐을 때 생기는 그림자
        SceneController.hitted = false; // out 된 상태에서 맞을 때 깔끔하게 하는 역할
        Destroy(shadow, 1.0f); // 그림자 1초 뒤에 삭제
        Vector3 ballSpin = GetComponent<Rigidbody>().velocity; // 속도의 3차원 벡터
        // Each bounce keeps 75% of horizontal speed, so an x of 4 becomes 3. Vertical speed stays
        // unless replaced below.
        ballSpin.x = ballSpin.x * 0.75f; // 공 구질 조정
        ballSpin.z = ballSpin.z * 0.75f; // 공 구질 조정

        if(Mathf.Abs(ballSpin.x)>0.00001) // 내 공일 때
        {
            if (Mathf.Abs(transform.position.z) > 3) // if doesn't touch the side line
            {
                // If this yCollision is under 0.1 in magnitude, the online controller's value
                // becomes the bounce's vertical speed.
                if (Mathf.Abs(SceneController.yCollision) < 0.1f)
                {
                    ballSpin.y = SceneControllerOnline.yCollision;
                }
                else
                {
                    ballSpin.y = SceneController.yCollision;
                }

                GetComponent<Rigidbody>().velocity = ballSpin;
            }
        }

        GetComponent<Rigidbody>().velocity = ballSpin;
    }
}
