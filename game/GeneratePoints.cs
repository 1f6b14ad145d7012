/*
 * Spawns a random prefab every few seconds at a random spawn root and sends it along one of that
 * root's walk paths. Start schedules the repeating spawn, each spawn sets up the new object's
 * PatrolBehavior, and a pause or success state cancels the schedule.
 */
using UnityEngine;

public class GeneratePoints : MonoBehaviour {

    public GameObject[] generateObjects;
    public ObjectRoot[] objectRoot;
    private int totalGeneratedObjs=0;
    private float genTime = 5.0f;
    private int minGenObj=1;
    public int totalObjsToGenMin = 5;
    public int totalObjsToGenMax = 10;

    void Start()
    {
        // The first spawn comes after genTime seconds and then repeats every genTime seconds, so
        // with 5 the calls land at 5, 10 and 15 seconds.
        InvokeRepeating("WalkOnAtATime", genTime, genTime);
    }
    void update()
    {
    }
    void WalkOnAtATime()
    {
        totalGeneratedObjs++;
        ObjectRoot root=objectRoot[Random.Range(0, objectRoot.Length)];
        int index = Random.Range(0, generateObjects.Length);
        GameObject newObj = Instantiate(generateObjects[index], root.generatePoint.transform.position, Quaternion.identity) as GameObject;
        PatrolBehavior pb = newObj.GetComponent<PatrolBehavior>();
        // The prefab needs a PatrolBehavior, which gets its path before it is enabled.
        pb.walkPoints = root.walkPoints[Random.Range(0, root.walkPoints.Length)].points;
        pb.enabled = true;
        // Integer Random.Range excludes the maximum, so with 5 and 10 this gives 5 to 9.
        int totalObjsToGen = Random.Range(totalObjsToGenMin, totalObjsToGenMax);

        totalGeneratedObjs += totalObjsToGen;

        // This is checked after spawning, so the tick that sees the pause still spawns one object.
        if (Global.isPause || Global.isSuccess)
        {
            CancelInvoke("WalkOnAtATime");
        }
    }
    [System.Serializable]
    public class WalkPoints
    {
        public Transform[] points;
    }
    [System.Serializable]
    public class ObjectRoot
    {
        public WalkPoints[] walkPoints;
        public Transform generatePoint;
    }
}
