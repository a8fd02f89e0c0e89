using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


namespace Privador.UI
{
    public abstract class UIScreen : MonoBehaviour
    {

        [HideInInspector]
        public Animator animator;
        [HideInInspector]
        public CanvasGroup canvasGroup;

        [Header("Set if  you need animations for this screen while opening and closing")]
        public bool requireAnimations = true;

        [Header("Set this if it can go to previous screen on hitting ESCAPE")]
        public bool canGoBack = true;

        public UIEnums.UIScreenID screenID = UIEnums.UIScreenID.NONE;


        public UnityAction onEscape = null;


        private Button[] buttons;
        protected string title;

        /// <summary>
        /// Registers a click hook on every child button, including ones inside nested screens, and
        /// sets up the animator and CanvasGroup that UIScreenManager relies on.
        /// </summary>
        public virtual void Awake()
        {
            // Get all buttons and add actions links so we can by pass this and do what ever we want
            buttons = GetComponentsInChildren<Button>();
            foreach (Button btn in buttons)
            {

                // A per-iteration copy is needed because older C# compilers share one foreach
                // variable across iterations, so every lambda would otherwise report the last
                // button.
                Button clickedButton = btn;
                btn.onClick.AddListener(() => OnButtonClick(clickedButton));

            }

            // if the animations are required then set the default animator
            animator = GetComponent<Animator>();
            if (requireAnimations)
            {
                if (animator == null)
                {
                    animator = this.gameObject.AddComponent<Animator>();
                    // Loaded only when the screen has no Animator of its own; the default
                    // controller must provide the "IsOpen" bool and the "Open" and "Close" states
                    // used below.
                    animator.runtimeAnimatorController = Resources.Load("Animations/DefaultUIScreenAnimator") as RuntimeAnimatorController;
                }
            }
            else
            {
                // Once the destroyed Animator compares equal to null, Update skips its state logic
                // and the screen stays interactable as set.
                if (animator != null)
                    Destroy(animator);
            }

            // We add a canvas group to manage the raycast blocking
            canvasGroup = GetComponent<CanvasGroup>();
            if(canvasGroup == null)
            {
                canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }

            // Just to make sure
            var rect = GetComponent<RectTransform>();
            // Zero offsets make the rect's edges sit exactly on its anchors.
            rect.offsetMax = rect.offsetMin = new Vector2(0, 0);

        }

        /// <summary>
        /// Dispatch is by GameObject name. Subclasses call this first, so a "Back" they also handle
        /// has already navigated back. The click sound plays for every button, after any handling.
        /// </summary>
        public virtual void OnButtonClick(Button button)
        {
            Debug.Log("<color=green> Clicked : ["+button.name + "]</color>", this);
            if (button.GetComponent<CoolDownButton>() != null)
            {
                button.GetComponent<CoolDownButton>().StartCoolDown();
            }
            switch (button.name)
            {
                case "Back":
                    UIScreenManager.Instance.GoBack();
                    GoBack();
                    break;
            }

            AudioManager.PlaySound(ESounds.BUTTONCLICK);
        }

        public virtual void GoBack()
        {

        }

        /// <summary>
        /// Reads and writes the animator's "IsOpen" parameter, so it needs an animator; callers
        /// check for one first.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return animator.GetBool("IsOpen");
            }
            set
            {
                Debug.Log(name + " Isopen - "+value);
                animator.SetBool("IsOpen", value);
            }
        }
        /// <summary>
        /// Input is enabled only while the animator sits in "Open", so clicks are blocked during
        /// both transitions. This overrides SetInteractable every frame.
        /// </summary>
        public virtual void Update()
        {
            if (animator != null)
            {
                AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);

                if (stateInfo.IsName("Open"))
                {
                    canvasGroup.interactable = canvasGroup.blocksRaycasts = true;
                }
                else
                {
                    canvasGroup.interactable = canvasGroup.blocksRaycasts = false;
                }
                if (!IsOpen)
                {
                    if (animator.GetCurrentAnimatorStateInfo(0).IsName("Close"))
                    {
                        // Deactivates only after 95% of the close clip has played and no
                        // transition is pending, so the close animation is not cut short.
                        if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.95f && !animator.IsInTransition(0))
                        {
                            gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With includeInactive set, buttons on inactive children are found too. Returns the first
        /// name match, or null.
        /// </summary>
        public Button GetButton(string name, bool includeInactive)
        {
            var btns = GetComponentsInChildren<Button>(includeInactive);
            foreach (Button btn in btns)
            {
                if (btn.name == name)
                {
                    return btn;
                }
            }
            return null;
        }

        /// <summary>
        /// Only sets interactable, not raycast blocking. On animated screens Update overwrites it
        /// on the next frame.
        /// </summary>
        public void SetInteractable(bool val)
        {
            if (canvasGroup)
            {
                canvasGroup.interactable = val;
            }
        }

        /// <summary>
        /// menu state changed will be called when ever the state is changed
        /// use the opening value to check and use is accordingly
        /// </summary>
        /// <param name="opening"></param>
        public virtual void MenuStateChanged(bool opening)
        {
        }

        /// <summary>
        /// Called from an animation event; passes the current open state to MenuStateChanged
        /// </summary>
        public virtual void AnimEventScale()
        {
            MenuStateChanged(IsOpen);
        }
    }
}
