/*
 * Shows a number of fuel units as a chain that trails the bird. Start collects the first
 * grandchild under each child as a unit and hides them all. SetUnits shows the first units up to
 * the given amount and plays a start or stop sound when the count rises or falls. LateUpdate runs
 * after the bird has moved for the frame: it pulls the first unit toward the bird plus
 * attachOffset and each later unit toward the one before it, keeping every gap within maxSpace.
 */
using UnityEngine;

public class Fuel : MonoBehaviour
{

    Renderer[] fuelUnits;
    GameObject[] fuelUnitsGO;

    public int qty;
    private int enabledCount;

    public float maxSpace = 1.25f;

    GameObject bird;

    private int lastCount;
    private GameController gameController;

    public Vector3 attachOffset = new Vector3(-0.34f, 0, 0);
    // Use this for initialization
    void Start()
    {

        qty = transform.childCount;
        fuelUnits = new Renderer[transform.childCount];
        fuelUnitsGO = new GameObject[transform.childCount];
        for (int f = 0; f < transform.childCount; f++)
        {
            // Each child must have at least one child of its own, and that grandchild is the unit
            // that is shown, hidden and moved.
            fuelUnitsGO[f] = transform.GetChild(f).GetChild(0).gameObject;
            fuelUnits[f] = fuelUnitsGO[f].GetComponent<Renderer>();
            
        }
        DisableAll();
        bird = GameObject.Find("Bird");
        gameController = GameObject.Find("GameController").GetComponent<GameController>();
    }

    public void DisableAll()
    {
        enabledCount = 0;
        lastCount = 0;
        for (int f = 0; f < fuelUnits.Length; f++)
        {
            fuelUnits[f].enabled = false;
        }
    }

    private void EnableAll()
    {
        for (int f = 0; f < fuelUnits.Length; f++)
        {
            fuelUnits[f].enabled = true;
        }
    }
    public void SetInbetweenPos(float inBetween)
    {

    }

    public void SetUnits(int amount)
    {
        enabledCount = 0;
        for (int f = fuelUnits.Length - 1; f >= 0; f--)
        {
            // With 5 units and amount 3, indices 0 to 2 are shown, 3 and 4 are hidden, and
            // enabledCount is 3. An amount of 0 hides every unit and plays no sound.
            if (amount > f)
            {
                enabledCount++;
                fuelUnits[f].enabled = true;
            }
            else
            {
                fuelUnits[f].enabled = false;
            }
        }

        if (amount > 0)
        {
            if (lastCount < amount)
            {
                gameController.soundManager.PlayControlStart();
            }
            else if (lastCount > amount)
            {
                gameController.soundManager.PlayControlStop();
            }
        }
        // The next call compares its amount against this count to choose between the start and
        // stop sounds.
        lastCount = enabledCount;
    }


    void FixRelativePos(Vector3 posA, Transform objB)
    {
        Vector3 outRel = (objB.position - posA);
        // A unit 2 units to the right with a maxSpace of 1.25 is pulled to 1.25 units on the same
        // line, and nearer units are left where they are.
        if (outRel.magnitude > maxSpace)
        {
            objB.position = posA + outRel.normalized * maxSpace;
        }
    }
    void LateUpdate()
    {
        // Nothing is moved while no unit is shown.
        if (enabledCount == 0)
        {
            return;
        }

        FixRelativePos(bird.transform.position + attachOffset, fuelUnitsGO[0].transform);

        for (int f = 0; f < fuelUnitsGO.Length; f++)
        {
            if (f > 0)
            {
                FixRelativePos(fuelUnitsGO[f - 1].transform.position, fuelUnitsGO[f].transform);
            }

            // Units to the right of the bird turn to 90 degrees and the rest to −90.
            if (bird.transform.position.x < fuelUnitsGO[f].transform.position.x)
            {
                fuelUnitsGO[f].transform.eulerAngles = new Vector3(0, 0, 90);
            }
            else
            {
                fuelUnitsGO[f].transform.eulerAngles = new Vector3(0, 0, -90);
            }
        }
    }
}
