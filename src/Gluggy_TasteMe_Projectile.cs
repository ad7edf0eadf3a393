/*
 * Moves a projectile in an arc from its spawn point to an enemy target's center and applies a
 * modifier on impact. Initiate fixes the start, end and midpoint and must run before Update,
 * because UpdatePosition reads them. Horizontal motion steps straight toward the target in x and
 * z, while height is derived from the distance to the midpoint, so the peak falls over the
 * midpoint.
 */
using UnityEngine;

public class Gluggy_TasteMe_Projectile : MonoBehaviour
{
    [SerializeField]
    private float projectileSpeed = 0.1f;
    [SerializeField]
    private float maxHeight;
    private float curMaxHeight;
    private float startMidDistance;
    private EnemyEncounterMove src;
    private EnemyEncounterActor target;
    private Vector3 startPos;
    private Vector3 targetPos;
    private Vector3 midPoint;

    private void Start()
    {
        if (ThemBattleController.isFinalFight)
            GetComponent<AudioSource>().enabled = false;
    }

    public void Initiate(EnemyEncounterActor target, EnemyEncounterMove src)
    {
        this.src = src;
        this.target = target;
        startPos = transform.position;
        // The end point is raised by centerHeight along the target's up vector, so the arc ends at
        // the body's center.
        targetPos = target.transform.position + target.centerHeight * target.transform.up;
        midPoint = new Vector3((startPos.x + targetPos.x) / 2, (startPos.y + targetPos.y) / 2, (startPos.z + targetPos.z) / 2);
        startMidDistance = Vector3.Distance(transform.position, midPoint);
        curMaxHeight = transform.position.y + maxHeight;
        if (ThemBattleController.isFinalFight)
            GetComponent<AudioSource>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        UpdatePosition();
    }

    void UpdatePosition()
    {
        float curMidDistance = Vector3.Distance(transform.position, midPoint);
        // At the start the ratio is 1 and the height is startPos.y; at the midpoint it is 0 and
        // the height is curMaxHeight. With a start y of 0 and a maxHeight of 3, the height climbs
        // to 3 and then falls again as the distance grows past the midpoint.
        float curHeight = Mathf.Lerp(curMaxHeight, startPos.y, curMidDistance / startMidDistance);
        // Aiming at the target's x and z at the current height keeps MoveTowards horizontal; y is
        // overwritten on the next line.
        Vector3 newPos = Vector3.MoveTowards(transform.position, new Vector3(targetPos.x, transform.position.y, targetPos.z), Time.deltaTime * projectileSpeed);
        newPos.y = curHeight;
        transform.position = newPos;
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.GetComponent<EnemyEncounterActor>() != null)
        {
            if (other.gameObject.GetComponent<EnemyEncounterActor>() == target)
            {
                target.GetComponent<ModifierController>().ApplyModifier(Modifier.MODIFIER.Decently_Healthy, 0, false);
                // Raising narratorReading holds Move_Gluggy_TasteMe's end wait until the flag is
                // cleared.
                EncounterController.narratorReading = true;
                Destroy(gameObject);
            }
        }
    }
}
