/*
 * Turns popup ids raised by the TutorialReceiver into tutorial popups, shown one at a time. Each
 * id becomes a builder in a FIFO queue; ShowNext does nothing while CurrentPopup is set, and
 * otherwise takes the next builder and either shows it at once or, for the ids it defers, pushes
 * it on a stack and reveals the enemy tutorial button after a delay. PressTutorialBtn pops the
 * most recently deferred builder and shows it, shrinking the button away once the stack is empty.
 * The OK handler from ConstructPopup clears CurrentPopup before closing, so the next queued id can
 * follow.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TutorialPopupController : MonoBehaviour
{
    [SerializeField] private List<PopupData> PopupList;
    public GameObject enemyTutorialBtn;
    const float ENEMY_WINDOW_ACTIVATION_DELAY = 2.0f;

    private readonly Queue<TutorialPopupBuilder> _queue = new Queue<TutorialPopupBuilder>();
    public TutorialPopupBuilder CurrentPopup;
    [SerializeField] private TutorialReceiver _tutorialReceiver;
    private Stack<TutorialPopupBuilder> _stack = new Stack<TutorialPopupBuilder>();

    private void Awake()
    {
        _tutorialReceiver.ShowPopupEvent += ShowPopup;
    }

    private void ShowPopup(int popupId)
    {
        Debug.Log("popup index = " + popupId);
        var builder = new TutorialPopupBuilder(popupId);
        _queue.Enqueue(builder);

        ShowNext();
    }

    public bool ShowNext()
    {
        if (CurrentPopup != null)
        {
            return false;
        }
        if (_queue.Count > 0)
        {
            CurrentPopup = _queue.Dequeue();
            // Shown at once: ids 0 to 5, 18 to 20, and 16, 17, 25 and 47; every other id is
            // deferred. For example, id 10 goes onto the stack and id 19 is shown.
            if (CurrentPopup.PopupId > 5)
            {
                if (CurrentPopup.PopupId < 18 || CurrentPopup.PopupId > 20)
                {
                    if (CurrentPopup.PopupId != 16 && CurrentPopup.PopupId != 47 && CurrentPopup.PopupId != 25 && CurrentPopup.PopupId != 17)
                    {
                        _stack.Push(CurrentPopup);
                        CurrentPopup = null;
                        // The delayed reveal starts only when the button is inactive, so ids
                        // deferred while it is visible do not restart it.
                        if (!enemyTutorialBtn.activeInHierarchy)
                        {
                            StartCoroutine(SetEnemyWindowCd());
                        }
                        return true;
                    }
                }
            }
            ConstructPopup(CurrentPopup);
            CurrentPopup.GetPopup().Show();
            

            return true;
        }
        return false;
    }

    public void PressTutorialBtn()
    {
        // Stack.Pop throws on an empty stack; the button is hidden once the last deferred builder
        // has been popped.
        CurrentPopup = _stack.Pop();
        ConstructPopup(CurrentPopup);
        CurrentPopup.GetPopup().Show();
        if (_stack.Count == 0)
        {
            enemyTutorialBtn.transform.DOScale(0.0f, 1.0f).OnComplete(() =>
            {
                enemyTutorialBtn.SetActive(false);
            });
            
        }
    }

    IEnumerator SetEnemyWindowCd()
    {
        yield return new WaitForSeconds(ENEMY_WINDOW_ACTIVATION_DELAY);
        enemyTutorialBtn.SetActive(true);
        enemyTutorialBtn.transform.DOScale(0.6f, 1.0f).OnComplete(() => { enemyTutorialBtn.SetActive(true); });
    }

    private void ConstructPopup(TutorialPopupBuilder builder)
    {
        // The popup id is used directly as an index into PopupList, so each id must be below the
        // list's count.
        var data = PopupList[builder.PopupId];

        builder.HeadlineAdd(data.HeadlineText);
        builder.MainImageSprAdd(data.MainPopupSprite);
        builder.MessageTextAdd(data.MessageText);
        builder.OkButtonAdd(data.OkButton, () =>
        {
            // Clearing CurrentPopup first lets ShowNext, which TutorialPopup.Close calls, move on
            // to the next queued builder.
            CurrentPopup = null;
            builder.GetPopup().Close();
        });
        builder.TipTellerSprAdd(data.TipTellerSprite);
        builder.TipObecjtAdd(data.Popup);
        // Position and scale come from the data entry and are applied after the main sprite has
        // been set.
        builder.ImagePositionAdd(data);
        builder.ImageScaleAdd(data);
        if (data.HaveClip)
        {
            builder.AnimImage(data.UISpriteAnimator, data.SpriteAnimation, data.SpriteClip);
        }
    }
}
