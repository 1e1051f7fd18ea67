/*
 * A hero portrait on the HUD that can also be dragged, since it is a DraggableButton. While
 * enabled it listens to Game events: selection scales it up with a tween and deselection scales it
 * back, death shakes it and switches it to the dead icon, and revive switches the icon back.
 * SetHero binds the hero and keeps the health slider in step with that hero's health changes. A
 * single click invokes OnClick, and a second click soon after instead points the game camera at
 * the hero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;
using TorlaNex.RocketBoy.Contracts;

public class HUDCharacterButton : DraggableButton, IPointerClickHandler
{
    public GameUnit hero;
    public UnityEvent OnClick;
    public Slider healthbar;

    float doubleTapTime = 0f;

    public float selectedScaleFactor = 1.3f;

    /// <summary>
    /// Taken once when components are cached; both scale tweens are relative to it.
    /// </summary>
    Vector3 mOriginalScale = Vector3.one;

    public override void CacheComponents()
    {
        if (cached) return;
        base.CacheComponents();
        mOriginalScale = mRectTransform.localScale;
    }

    private void OnEnable()
    {
        Game.Subscribe(GameEvent.GameUnitSelected, OnUnitSelected, this);
        Game.Subscribe(GameEvent.GameUnitDeselected, OnDeselect, this);
        Game.Subscribe(GameEvent.GameUnitDied, OnUnitDied, this);
        Game.Subscribe(GameEvent.GameUnitRevived, OnUnitRevived, this);
    }

    private void OnDisable()
    {
        Game.UnsubscribeAll(this);
    }

    private void OnDeselect(GameMessage msg)
    {
        var unit = msg.Get<GameUnit>(-1);
        if(unit == hero)
        {
            // The running scale tween is killed first, so selection and deselection tweens do not
            // overlap.
            mTransform.DOKill();
            mTransform.DOScale(mOriginalScale, 0.25f).SetEase(Ease.InBack);
        }
    }

    private void OnUnitSelected(GameMessage msg)
    {
        var unit = msg.Get<GameUnit>(-1);
        if(hero != null && unit != null && unit == hero)
        {
            mTransform.DOKill();
            mTransform.DOScale(mOriginalScale * selectedScaleFactor, 0.25f).SetEase(Ease.OutBack);
        }
    }

    private void OnUnitDied(GameMessage msg)
    {
        var unit = msg.Get<GameUnit>(-1);
        if (hero == unit)
        {
            // OnKill resets the rotation when the shake finishes or is cut off, so the portrait
            // does not stay tilted.
            mTransform.DOShakeRotation(0.5f, 90, 10, 90).SetEase(Ease.InOutBack).OnKill(() =>
            {
                mTransform.localRotation = Quaternion.identity;
}     );

            SetIcon();
     
        }
    }

    private void OnUnitRevived(GameMessage msg)
    {
        var unit = msg.Get<GameUnit>(-1);
        if(hero == unit)
        {
            SetIcon();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Example: clicks at 10.0 and 10.2 s invoke OnClick and then move the camera; the time is
        // stored after every click, so a third click at 10.4 also moves the camera.
        if(Time.time - doubleTapTime < 0.25f)
        {
            GameCamera.SetTarget(hero.mTransform, false);
        } else {
            OnClick.Invoke();
        }
        doubleTapTime = Time.time;
    }


    public void SetHero(GameUnit unit)
    {
        hero = unit;
        // The slider changes only on later health events, not at the moment the hero is bound.
        unit.OnUnitHealthChanged.AddListener(Unit_OnUnitHealthChanged);
        SetIcon();
    }

    private void Unit_OnUnitHealthChanged(GameUnit arg1, GameObject arg2, int arg3)
    {
        healthbar.value = (float)hero.health / (float)hero.maxHealth;
    }


    void SetIcon()
    {
        ThreadedDelegate.ExecuteDelayed(0.01f, () =>
        {
            var img = mGameObject.GetComponent<Image>();
            // CharacterIconName receives true for a dead hero, so the icon matches the hero's
            // state.
            img.overrideSprite = Game.spriteMap.GetSprite(hero.dataID.CharacterIconName(!hero.isAlive));
        });
    }
}
