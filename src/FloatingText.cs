/*
 * Shows a text and, three seconds after each enable, raises onCollect with its own GameObject so a
 * listener can recycle it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour
{
    public OnFloatingTextRecycleEvent onCollect;

    public Animator animator;
    [SerializeField]
    public Text text;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {

        // Starting the timer here gives a reused object a fresh three-second wait each time it is
        // enabled.
        StartCoroutine(Recycle());

    }

    public void RecycleText()
    {
        // With no listener, nothing is recycled and the text stays shown.
        if (onCollect != null)
        {
            onCollect.Invoke(this.gameObject);
        }
    }

    public void SetText(string str)
    {
        text.text = str;
    }

    IEnumerator Recycle()
    {
        yield return new WaitForSeconds(3f);
        RecycleText();
    }

}
