/*
 * Shows one pooled target. Init spawns the prefab for the TargetVO's type under the anchor, labels
 * the button and tweens the holder up to size, and only then is it ready. While it is ready,
 * FixedUpdate spends its lifetime and shrinks it away when the lifetime runs out, and Hit shrinks
 * it faster. Either shrink ends in Kill, which destroys the prefab and deactivates the holder
 * until the next Init.
 */
using DG.Tweening;
using Zenrorel.Managers;
using Zenrorel.Model;
using Zenrorel.VO;
using System.Collections.Generic;
using UnityEngine;
using Zenrorel.UI;
 
public class TargetHolderBehaviour : MonoBehaviour 
{
    public List<GameObject> targets;
    public Transform targetAnchor;
    public LabelButton button;
    public Collider targetCollider;
    public Bounds safeZone;

    private GameObject target;
    private bool isHit = false;
    private SoloGameModel gameModel;

    public TargetVO vo { get; private set; }
    public bool isReady { get; private set; }

    public void Init( TargetVO vo )
    {
        isHit = false;
        isReady = false;
        this.gameObject.SetActive( true );
        gameModel = GameManager.Instance.Get<SoloGameModel>();
        this.vo = vo;
        // vo.type is one-based: type 1 picks targets[0] and type 3 picks targets[2].
        target = (GameObject)Instantiate( targets[vo.type - 1] );
        target.transform.parent = targetAnchor;
        target.transform.localScale = Vector3.one;
        target.transform.localPosition = Vector3.zero;
        if( vo.value != 0 )
        {
            button.Text = vo.value + "";
        }
        else
        {
            button.Text = "";
        }
        // A zero-length tween snaps the holder to nothing, so the grow starts from zero.
        transform.DOScale( Vector3.zero, 0 );

        transform.DOScale( Vector3.one * vo.size, vo.scaleTime ).OnComplete( OnShowComplete );
    }

    void OnShowComplete()
    {
        isReady = true;
    }
    void OnHideComplete()
    {
        Kill();
    }

    private void FixedUpdate()
    {
        if( isReady )
        {
            // The lifetime drains even while the game is paused; only the shrink waits for the
            // game to resume, and it is skipped once the target is hit.
            vo.lifeTime -= Time.fixedDeltaTime;
            if( !gameModel.isPaused && vo.lifeTime < 0 && !isHit )
            {
                isReady = false;
                transform.DOScale( Vector3.zero, vo.scaleTime ).OnComplete( OnHideComplete );
            }
        }
    }

    public void Hit()
    {
        isReady = false;
        isHit = true;
        transform.DOScale( Vector3.zero, 0.1f ).OnComplete( OnHideComplete );
    }

    void Kill()
    {
        isReady = false;
        Destroy( target );
        this.gameObject.SetActive( false );
        transform.localScale = Vector3.one;
    }
}
