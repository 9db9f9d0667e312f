/*
 * Shows one warning at a time. WarningMessage sets the text and snaps the object to full size and
 * opacity. AnimationStart then grows it to 1.2 over half a second, fades it out over the next half
 * second, and clears the text. Calls made while isAnim is set are dropped rather than queued.
 */
using UnityEngine;
using System.Collections;
public class Wanring : MonoBehaviour
{
    public UILabel warnimgInfo;
    private bool isAnim;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void WarningMessage(string info)
    {
        if (!isAnim)
        {
            isAnim = true;
            warnimgInfo.transform.localPosition = Vector3.zero;
            warnimgInfo.text = info;
            TweenScale.Begin(this.gameObject, 0, Vector3.one);
            TweenAlpha.Begin(this.gameObject, 0, 1);
            StartCoroutine(AnimationStart());
        }
    }
    /// <summary>
    /// Works like the other overload but places the label at the given local position instead of
    /// the centre.
    /// </summary>
    public void WarningMessage(string info, Vector3 postion)
    {
        if (!isAnim)
        {
            isAnim = true;
            warnimgInfo.transform.localPosition = postion;
            warnimgInfo.text = info;
            TweenScale.Begin(this.gameObject, 0, Vector3.one);
            TweenAlpha.Begin(this.gameObject, 0, 1);
            StartCoroutine(AnimationStart());
        }
    }

    IEnumerator AnimationStart()
    {
        TweenScale.Begin(this.gameObject, 0.5f, new Vector3(1.2f, 1.2f, 1.2f));
        yield return new WaitForSeconds(0.5f);
        TweenAlpha.Begin(this.gameObject, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        warnimgInfo.text = string.Empty;
        isAnim = false;
    }
}
