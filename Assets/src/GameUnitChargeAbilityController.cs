#if UNITY_5_3_OR_NEWER
using UnityEngine;
#elif UNITY_4_6 || UNITY_4_7
using UnityEngine4xMapping;
#endif
using TorlaNex.RocketBoy.Contracts;

public class GameUnitChargeAbilityController : MonoBehaviour
{
    public event System.Action OnChargeLocationReached = () => { };
    public event System.Action<GameUnit> OnHitTarget = (GameUnit a) => { };
    public event System.Action OnHitStunLayer = () => { };

    public Team targetTeam = Team.All;
    public Vector3 targetLocation = Vector3.zero;
    public LayerMask stunLayerMask = 0;

    GameUnit unit;
    bool charging;
    float defaultSeparation;

    void OnEnable()
    {
        unit = GetComponent<GameUnit>();
        defaultSeparation = unit.separationWeight;
        unit.separationWeight = 0f;
        unit.OnUnitDisabled.AddListener(HandleUnitDisabled);
    }

    void HandleUnitDisabled(GameUnit u)
    {
        enabled = false;
    }

    void OnDisable()
    {
        unit.OnUnitDisabled.RemoveListener(HandleUnitDisabled);

        if (charging)
            OnChargeLocationReached();

        unit.separationWeight = defaultSeparation;
        charging = false;
        unit.ReleaseMovement(this);

        OnChargeLocationReached = () => { };
        OnHitTarget = (GameUnit a) => { };
        OnHitStunLayer = () => { };

        Destroy(this);
    }

    void OnDestroy()
    {
        unit.ReleaseMovement(this);
    }

    void OnTriggerEnter(Collider other)
    {
        if (!charging)
            return;

        if (stunLayerMask.Contains(other.gameObject.layer))
        {
            OnHitStunLayer();
            this.enabled = false;
        }
        else
        {
            var targetUnit = other.gameObject.GetComponent<GameUnit>();
            if (targetUnit && (targetTeam & targetUnit.team) == targetUnit.team)
            {
                OnHitTarget(targetUnit);
            }
        }
    }

    void Update()
    {
        if (charging)
        {
            if (transform.position.InRange(targetLocation, 1f))
            {
                this.enabled = false;
            }
            else
                unit.RequestMove(targetLocation, this);
        }
    }

    public void Reset()
    {
        targetTeam = Team.All;
        targetLocation = Vector3.zero;
        stunLayerMask = 0;
        charging = false;

        unit.ReleaseMovement(this);
    }

    public void StartCharge()
    {
        this.enabled = true;
        charging = true;
        unit.ReleaseMovement(this);
        unit.ClaimMovement(this);
    }
}
