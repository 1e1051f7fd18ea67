/*
 * Runs a single shared dialog panel that plays dialog sequences one after another. PlayDialog
 * creates the panel when none exists and queues the sequence. Update starts a coroutine for the
 * next queued sequence whenever none is running, and closes the panel once the queue is empty and
 * nothing is running. The coroutine shows each speaker in a bubble that alternates left and right,
 * types out each line, scrolls it into view and waits. The runningdialog field is the state that
 * PlayDialog, Update and the coroutine share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class Menu_Dialog : Menu
{
    private static Menu_Dialog instance;
    
    public GameObject leftTemplate;
    public GameObject rightTemplate;

    private DialogSequence runningdialog;

    private Queue<DialogSequence> queuedDialog = new Queue<DialogSequence>();
    
    private PooledList<GameObject> items = PooledList<GameObject>.Get();
    
    private int speakerCount;

    public static void PlayDialog(DialogSequence sequence)
    {
        if (instance == null)
        {
            instance = Menu.Display<Menu_Dialog>(false);
        }

        // A forced sequence drops every pending sequence, but it stops the running one only if
        // that one allows interruption; otherwise the forced sequence waits behind it.
        if(sequence.forcePlay)
        {
            instance.queuedDialog.Clear();
            
            if(instance.runningdialog != null && instance.runningdialog.canBeInterrupted)
            {
                instance.runningdialog = null;
                // Stopping the coroutine and clearing runningdialog lets Update start the forced
                // sequence on its next frame.
                instance.StopAllCoroutines();
            }
        }

        instance.queuedDialog.Enqueue(sequence);
    }

    protected override void Start()
    {
        base.Start();

        leftTemplate.SetActive(false);
        rightTemplate.SetActive(false);
    }

    public override void Close()
    {
        // Clearing instance first means a PlayDialog call during the fade-out builds a new panel
        // instead of queueing onto one that is closing.
        if (instance == this)
        {
            instance = null;

            items.ReturnToPool(false);

            gameObject.GetOrAdd<CanvasGroup>().DOFade(0f, 0.5f).OnComplete(base.Close);
        }
    }

    void Update()
    {
        if(queuedDialog.Count > 0)
        {
            if(runningdialog == null)
            {
                StartCoroutine(DoDialogSequence(queuedDialog.Dequeue()));
            }
        }
        else if(runningdialog == null)
        {
            Close();
        }
    }

    private IEnumerator DoDialogSequence(DialogSequence sequence)
    {
        // Bubbles from the previous sequence are destroyed here; the Unity bool check skips
        // objects that are already destroyed.
        foreach(GameObject item in items)
        {
            if(item)
            {
                Destroy(item);
            }
        }

        items.Clear();

        ScrollRectEnsureVisible ensureVisible = this.GetComponentInChildren<ScrollRectEnsureVisible>();

        runningdialog = sequence;

        yield return Yielders.Seconds(sequence.initialDelay);

        for(int i = 0; i < sequence.speakers.Count; i++)
        {
            DialogSequence.DialogSpeaker speaker = sequence.speakers[i];

            GameObject textObject = null;

            // speakerCount is never reset, so alternation carries across sequences: after a
            // sequence with three speakers the count is 3, and the next sequence's first speaker
            // uses the right template.
            GameObject speakerObject = AddChild(speakerCount % 2 == 0 ? leftTemplate : rightTemplate);
            // Tracked from the start, so a forced sequence that interrupts this one removes it.
            items.Add(speakerObject);

            speakerObject.Search<Image>("Face").sprite = speaker.face;

            speakerObject.GetOrAdd<CanvasGroup>().alpha = 0f;

            speakerObject.GetOrAdd<CanvasGroup>().DOFade(1f, 0.5f);

            for(int l = 0; l < speaker.lines.Count; l++)
            {
                DialogSequence.DialogLine line = speaker.lines[l];

                // The Speech element is the template; each line is a clone of it, and the template
                // is hidden so only the clones show.
                textObject = speakerObject.Search<Text>("Speech").gameObject;

                GameObject lineInstance = AddChild(textObject);

                textObject.SetActive(false);

                Text lineText = lineInstance.GetComponent<Text>();

                // Types the text in over animationDuration seconds, with rich text enabled.
                lineText.DOText(line.line.GetString(), line.animationDuration, true);

                yield return null;

                ensureVisible.CenterOnItem(lineText.rectTransform);

                // The wait covers typing and reading time, for example 1.5 + 2 = 3.5 seconds
                // before the next line starts.
                yield return Yielders.Seconds(line.animationDuration + line.displayDuration);
            }

            speakerCount++;
        }

        // Clearing this lets Update start the next queued sequence, or close the panel if the
        // queue is empty.
        runningdialog = null;
    }
}
