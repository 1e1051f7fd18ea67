/*
 * Reveals a comic one panel per click. Awake shows only the first page, activates the first panel
 * of every page, makes every panel transparent, and schedules one click for the next frame so that
 * panel 0 of page 0 fades in. Each later OnClicked advances panel. Past a page's last panel, it
 * hides that page, shows the next one and fades in its first panel. After the last page the object
 * deactivates if deactivateOnComplete is set, and page stays past the end, so further clicks
 * return at once.
 */
using UnityEngine;
using DG.Tweening;

public class ComicHelper : MonoBehaviour 
{
    public bool             deactivateOnComplete;
    public float            fadeSpeed = 1f;

    [System.Serializable]
    public class Comic
    {
        [System.Serializable]
        public class ComicPage
        {
            public GameObject   page;
            public GameObject[] panels;
        }

        public ComicPage[]               pages;
    }

    public Comic comicSetup;

    [ReadOnly]
    public int page;
    [ReadOnly]
    public int panel;

	private void Awake()
    {
        for(var p = 0; p < comicSetup.pages.Length; ++p)
        {
            comicSetup.pages[p].page.SetActive(p == 0);

            for (var z = 0; z < comicSetup.pages[p].panels.Length; ++z)
            {
                comicSetup.pages[p].panels[z].SetActive(z == 0);
                comicSetup.pages[p].panels[z].GetOrAdd<CanvasGroup>().alpha = 0f;
            }
        }

        page  = 0;
        // Starts at -1 so the scheduled first click increments it to 0.
        panel = -1;

        ThreadedDelegate.ExecuteNextFrame(OnClicked);
	}

    public void OnClicked()
    {
        if (comicSetup.pages.Length <= page)
            return;

        ++panel;

        if (comicSetup.pages[page].panels.Length <= panel)
        {
            panel = 0;
            ++page;

            // After the final page, page stays past the end. Later clicks do nothing.
            if (comicSetup.pages.Length <= page)
            {
                if(deactivateOnComplete)
                    gameObject.SetActive(false);
                else
                    return;
            }
            else
            {
                comicSetup.pages[page - 1].page.SetActive(false);
                comicSetup.pages[page].page.SetActive(true);
                // Panel 0 of every page was activated in Awake, so this mainly restarts its fade
                // from transparent.
                comicSetup.pages[page].panels[panel].SetActive(true);

                var cg = comicSetup.pages[page].panels[panel].GetOrAdd<CanvasGroup>();
                cg.alpha = 0f;
                cg.DOFade(1f, fadeSpeed);
            }
        }
        else
        {
            comicSetup.pages[page].panels[panel].SetActive(true);

            var cg = comicSetup.pages[page].panels[panel].GetOrAdd<CanvasGroup>();
            cg.alpha = 0f;
            cg.DOFade(1f, fadeSpeed);
        }
    }
}
