/*
 * PossibleLocations holds candidate points parsed from '$'-separated "x,y,z" text. After
 * ForceStart, SpaceShipMovement loads the current area's points 0.2 s later, moves the player to a
 * random point, and keeps moving the player to new points every 30 to 60 s. The ship flies toward
 * a random target at 10 units per second. On arrival it disables itself and enables
 * FloodCreationAndManager, then 10 to 40 s later picks a new target and disables the manager
 * again, so flying and flooding take turns.
 */
using UnityEngine;
using System.Globalization;

[System.Serializable]
public class PossibleLocations
{
    public Vector3[] ListOfPosition;
    public PossibleLocations(Vector3[] list)
    {
        ListOfPosition = list;
    }

    public PossibleLocations(string vData)
    {
        ListOfPosition = SpaceShipMovement.StringToVectorArray(vData);
    }

    public Vector3 GetRandomLocation()
    {
        // The int overload of Random.Range excludes the length, so every index can be picked. An
        // empty list has no valid index.
        return ListOfPosition[Random.Range(0, ListOfPosition.Length)];
    }
}

public class SpaceShipMovement : MonoBehaviour
{
    /// <summary>
    /// Holds one encoded string per area, read at AreaIndexToLoad - 1, so area 1 uses entry 0.
    /// </summary>
    public string[] TranslationDataofLevel = new string[7];
    public GameObject EneryFieldBox;
    Bounds AreaBounds;

    public Vector3 TargetLocation;
    public PossibleLocations currentAreaTranslationData;
    FloodCreationAndManager floodCrtnMgr;
    Transform myTransform;

    /// <summary>
    /// CancelInvoke clears earlier schedules, so repeated calls do not stack timers.
    /// </summary>
    void ForceStart()
    {
        enabled = false;
        floodCrtnMgr = FindObjectOfType(typeof(FloodCreationAndManager)) as FloodCreationAndManager;
        myTransform = transform;
        CancelInvoke();
        Invoke("GetTranslationData", 0.2f);
        Invoke("ChangePlayerLocation", Random.Range(30f, 60f));
    }

    void ChangePlayerLocation()
    {
        if (MonsterAIParametersAndCommunication.MainPlayer)
        {
            Vector3 randomLocation = currentAreaTranslationData.GetRandomLocation();
            randomLocation.y = MonsterAIParametersAndCommunication.MainPlayer.position.y;
            MonsterAIParametersAndCommunication.MainPlayer.position = randomLocation;
            Invoke("ChangePlayerLocation", Random.Range(30f, 60f));
            AudioSource.PlayClipAtPoint(UniversalLinker.Instance.PickUpSound, randomLocation);
        }
    }

    void GetTranslationData()
    {
        // The target is set before RandomlyEnableMeAndFindRandomLocation runs, but that call picks
        // a new target anyway.
        currentAreaTranslationData = new PossibleLocations(TranslationDataofLevel[LoadArea.Instance.AreaIndexToLoad-1]);
        TargetLocation = currentAreaTranslationData.GetRandomLocation();
        RandomlyEnableMeAndFindRandomLocation();
        MonsterAIParametersAndCommunication.MainPlayer.position = currentAreaTranslationData.GetRandomLocation();
    }
    
    void Update()
    {
        myTransform.position = Vector3.MoveTowards(myTransform.position, TargetLocation, Time.deltaTime * 10);
        // Arrival means within 2 units on every axis.
        if (FuzzyComparisionVectors(myTransform.position, TargetLocation, 2))
        {
            enabled = false;

            if (floodCrtnMgr)
            {
                floodCrtnMgr.enabled = true;
                Invoke("RandomlyEnableMeAndFindRandomLocation", Random.Range(10f, 40f));
            }
        }
    }

    void FindTargetLocation()
    {
        TargetLocation = currentAreaTranslationData.GetRandomLocation();
    }

    void RandomlyEnableMeAndFindRandomLocation()
    {
        
        FindTargetLocation();
        enabled = true;
        if (floodCrtnMgr)
        {
            floodCrtnMgr.enabled = false;
        }
    }

    public static string VectorArrayToString(Vector3[] l)
    {
        string vData = string.Empty;
        foreach (Vector3 v in l)
        {
            // Written with '.' decimals whatever the device's culture, as StringToVectorArray reads them.
            vData += string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}$", v.x, v.y, v.z);
        }
        return vData;
    }

    /// <summary>
    /// A trailing '$' leaves an empty last piece, which is why only Length - 1 entries are read.
    /// For example, "1,2,3$4,5,6$" splits into three pieces and gives two vectors. The invariant
    /// culture matches VectorArrayToString.
    /// </summary>
    public static Vector3[] StringToVectorArray(string data)
    {
        string[] arrayIndex = data.Split('$');
        int length = arrayIndex.Length - 1;
        Vector3[] lstPos = new Vector3[length];
        for (int i = 0; i < length; i++)
        {
            string entryData = arrayIndex[i];
            string[] vals = entryData.Split(',');
            float x = float.Parse(vals[0], CultureInfo.InvariantCulture);
            float y = float.Parse(vals[1], CultureInfo.InvariantCulture);
            float z = float.Parse(vals[2], CultureInfo.InvariantCulture);
            lstPos[i] = new Vector3(x, y, z);
        }
        return lstPos;
    }

    /// <summary>
    /// This is a per-axis box test, not a distance check. Points 1.5 apart on each axis count as
    /// equal, although they are about 2.6 apart in a straight line.
    /// </summary>
    bool FuzzyComparisionVectors(Vector3 v1, Vector3 v2, float error)
    {
        Vector3 checkV = v1 - v2;
        if (Mathf.Abs(checkV.x) > error) return false;
        if (Mathf.Abs(checkV.y) > error) return false;
        if (Mathf.Abs(checkV.z) > error) return false;
        return true;
    }
}
