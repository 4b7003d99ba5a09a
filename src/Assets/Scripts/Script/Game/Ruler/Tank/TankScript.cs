/*
 * Moves a group of tank objects forward once the player's ruler comes within rulerDistance of a
 * center point, with each tank starting after its own delay. A tank is flagged as dropped once it
 * falls more than dropDistance below that point. Update handles movement and drop checks every
 * frame, and a coroutine per tank sets its start flag. When every tank is flagged, Update returns
 * at once from then on.
 */
using UnityEngine;
using System.Collections;

public class TankScript : MonoBehaviour
{
    [SerializeField, Label("動き始める定規との間隔")]
    private float rulerDistance = 2.0f;

    [SerializeField, Label("向かってくる戦車")]
    private GameObject[] tank;

    [SerializeField, Label("向かってくる基点")]
    private GameObject centerObj;

    [SerializeField, Label("消しゴムが落ちた判定になるYの距離")]
    private float dropDistance = 2.0f;

    [SerializeField, Label("戦車が動くスピード")]
    private float moveSpeed = 10.0f;

    [SerializeField, Label("動き始める間隔")]
    private float interval = 2.0f;

    private bool[] isStartTank;
    private bool[] isDrop;
    private bool allDrop;
    private bool isStart;

    void Start()
    {
        isDrop = new bool[tank.Length];
        isStartTank = new bool[tank.Length];
    }

    void Update()
    {
        if (allDrop) return;
        if (!isStart)
        {
            if (PlayerManager.Instance.DistanceRuler(centerObj.transform.position) < rulerDistance)
            {
                for (int i = 0; i < tank.Length; i++)
                {
                    // Tank i starts after interval * i seconds, so with interval 2 three tanks
                    // begin at 0, 2 and 4 seconds.
                    StartCoroutine(TankStartInterval(interval * i, i));
                }
                isStart = true;
            }
        }

        // The count only includes tanks flagged in earlier frames, because the drop check below
        // runs after this loop.
        int count = 0;
        for (int i = 0; i < tank.Length; i++)
        {
            if (!isDrop[i] && isStartTank[i])
            {
                tank[i].transform.position += tank[i].transform.forward * moveSpeed * Time.deltaTime;
            }
            else if (isDrop[i])
            {
                count++;
            }
        }

        for (int i = 0; i < tank.Length; i++)
        {
            Vector3 pos = centerObj.transform.position;
            if ((pos.y - tank[i].transform.position.y) > dropDistance)
            {
                isDrop[i] = true;
            }
        }

        if (count >= tank.Length)
        {
            allDrop = true;
        }
    }

    private IEnumerator TankStartInterval(float waitTime, int tankNo)
    {
        yield return new WaitForSeconds(waitTime);
        isStartTank[tankNo] = true;
    }
}
