/*
 * Gives a sprite monster hit points and simple tween-based reactions. Hit lowers hp and, through
 * PlayAnim, runs a red bounce or hides the model on death. Tint and sorting-order changes go to
 * the sprMonster array, which InitALLSpriteRenderer fills from child renderers. Flipping and fade
 * moves act on tranChild, and grey lock and hue changes go to a highlight component found on the
 * same GameObject.
 */
using UnityEngine;



public class Monster : MonoBehaviour
{
    public enum MonsterAnim { NULL = 0, FADE_IN, FADE_OUT, ATTACK, HIT, DIE, }


    public enum MonsterType { Monster0 = 0, Monster1, Monster2, Monster3, Monster4, Monster5, }
    public MonsterType monsterType;


    [Header("Setting")]
    public int hp;

    [Header("Layer")]
    public Transform tranChild;
    public Transform tranModel;
    public Transform tranObject;



    [Header("Building")]
    public SpriteRenderer[]sprMonster;

    [Header("FloorBox")]
    public FloorBox floorBox;


    [Header("UIEffect")]
    public AssemblyCSharp.SpritesPlusHighlightButton spriteHighlightEffect;


    public void Init(FloorBox _floorBox){
        floorBox = _floorBox;
    }


    [ContextMenu("InitALLSpriteRenderer")]
    public void InitALLSpriteRenderer(){
        sprMonster = GetComponentsInChildren<SpriteRenderer>();
    }


    /// <summary>
    /// Fetches the highlight component on first use, so it can be left unassigned in the inspector;
    /// the grey style is applied when locking and removed when unlocking.
    /// </summary>
    public void LockMonster(bool _lock){
        if(spriteHighlightEffect == null){
            spriteHighlightEffect = GetComponent<AssemblyCSharp.SpritesPlusHighlightButton>();
        }

        if(_lock){
            spriteHighlightEffect.Lock(AssemblyCSharp.SpritesPlusHighlightButton.ColorStyle.Gray);
        }else{
            spriteHighlightEffect.UnLock(AssemblyCSharp.SpritesPlusHighlightButton.ColorStyle.Gray);
        }
    }


    public void SetLockColor(int _index){
        if(spriteHighlightEffect == null){
            spriteHighlightEffect = GetComponent<AssemblyCSharp.SpritesPlusHighlightButton>();
        }
        spriteHighlightEffect.SetHue(_index);
    }




    [ContextMenu("Flip")]
    public void Flip(){
        Flip(!IsFliped());
    }

    public void Flip(bool _flip){
        // Only the x sign changes; any other scale set on tranChild is replaced by 1.
        tranChild.localScale = new Vector3(_flip ? -1 : 1, 1, 1);
    }


    /// <summary>
    /// Returns true only if the monster still had hp before the hit, so further hits on a dead
    /// monster do nothing and report false. With hp 3 and power 1 hp becomes 2 and HIT plays; with
    /// hp 1 it becomes 0 and DIE plays.
    /// </summary>
    public bool Hit(int _power = 1){
        if(hp > 0){
            hp = hp - _power;
            if(IsDie()){
                PlayAnim(MonsterAnim.DIE);
            }else{
                PlayAnim(MonsterAnim.HIT);
            }

            return true;
        }else{

            return false;
        }
    }

    /// <summary>
    /// Only HIT and DIE have handlers; every other value, including the fade values, does nothing
    /// here.
    /// </summary>
    public void PlayAnim(MonsterAnim _anim){
        switch(_anim){
            case MonsterAnim.HIT:
                HIT();
                break;
            case MonsterAnim.DIE:
                DIE();
                break;
        }
    }

    public void FadeIn(){
        // Starts one unit above rest and slides down to the origin in 0.1 seconds.
        tranChild.localPosition = new Vector3(0, 1, 0);
        LeanTween.moveLocal(tranChild.gameObject, new Vector3(0, 0, 0), 0.1f).setOnComplete(()=>{
            tranChild.localPosition = new Vector3(0, 0, 0);
        });
    }

    public void FadeOut(){
        tranChild.localPosition = new Vector3(0, 0, 0);
        // Slides up one unit, then the completion callback puts tranChild back at the origin.
        LeanTween.moveLocal(tranChild.gameObject, new Vector3(0, 1, 0), 0.1f).setOnComplete(()=>{
            tranChild.localPosition = new Vector3(0, 0, 0);
        });
    }

    public void HIT()
    {
        tranChild.localPosition = new Vector3(0, 0, 0);
        // Tints red for the length of the 0.5-unit bounce, then restores white and the origin
        // together when the tween ends.
        SetColor(Color.red);
        LeanTween.moveLocal(tranChild.gameObject, new Vector3(0, 0.5f, 0), 0.1f).setOnComplete(()=>{
            tranChild.localPosition = new Vector3(0, 0, 0);
            SetColor(Color.white);
        });
    }

    public void DIE()
    {
        // Hides only the child model; this component and its GameObject stay active.
        tranChild.gameObject.SetActive(false);
    }

    public void SetOrderLayer(int _orderLayer){
        // Does nothing until sprMonster has been filled.
        if(sprMonster != null){
            for(int i = 0;i < sprMonster.Length;i++){
                sprMonster[i].sortingOrder = _orderLayer;
            }
        }
    }

    public void SetColor(Color _color){
        if(sprMonster != null){
            for(int i = 0;i < sprMonster.Length;i++){
                sprMonster[i].color = _color;
            }
        }
    }

    public SpriteRenderer[] GetSpriteRenderer(){
        return sprMonster;
    }

    public int GetOrderLayer(){
        // Takes the first renderer's order as the whole monster's order, since SetOrderLayer gives
        // all of them the same value; 0 when there are no renderers.
        if(sprMonster != null && sprMonster.Length > 0){
            return sprMonster[0].sortingOrder;
        }else{
            return 0;
        }
    }

    public bool IsFliped(){
        return (tranChild.localScale.x < 0);
    }


    public bool IsDie(){
        return hp <= 0;
    }



}
