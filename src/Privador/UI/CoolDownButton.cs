/*
 * Turns a Unity button into one that locks itself for a set time after StartCoolDown, drawing a
 * fill overlay and a countdown over it. Start builds or reuses the overlay, then caches the
 * Button, the overlay's Image and its child Timer text. The countdown itself is kept by UIHelper,
 * keyed by this component. Update polls it each frame until it reaches zero and then unlocks the
 * button and hides the overlay.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Privador.UI
{
    public class CoolDownButton : MonoBehaviour
    {
    #region Public Fields
        [SerializeField]
        private float _coolDownTime = 1f;

        [SerializeField]
        private bool _showFiller = true;

        [SerializeField]
        private bool _showTimer = true;

    #endregion

    #region Private Fields
        [SerializeField]
        private GameObject _filler;

        private Image _fillerImage;

        private Text _countDownText;

        private bool _coolDownStarted;

        private Button _button;

    #endregion

    #region Monobehaviour functions

        void Start() 
        {
            GetFiller();
            _button = GetComponent<Button>();
            _fillerImage = _filler.GetComponent<Image>();
            if ( _fillerImage != null )
            {
                _fillerImage.enabled = _showFiller;
            }   
            _countDownText = _filler.transform.FindChild("Timer").GetComponent<Text>();
            if (_countDownText != null)
            {
                _countDownText.gameObject.SetActive(_showTimer);
            }
        }

        /// <summary>
        /// Unity calls OnEnable before Start on first activation, so _button is still null then.
        /// This only acts on later re-enables, keeping the button locked while UIHelper still
        /// reports time left for this component.
        /// </summary>
        void OnEnable()
        {
            if ( _button != null )
            {
                float time = UIHelper.Instance.GetTimeLeft(this);
                if (time > 0)
                {
                    UIUtil.SetInteractability(_button, false);
                }
            }
        }

    #endregion

        /// <summary>
        /// A filler left unassigned in the Inspector is loaded from Resources. Either way it is
        /// stretched over the whole button (anchors 0 to 1, zero size delta), set last so it draws
        /// on top, and hidden until a cooldown starts.
        /// </summary>
        void GetFiller()
        {
            if(_filler == null)
            {
                _filler = Instantiate(Resources.Load("Other/CoolDownFiller"), transform.position, Quaternion.identity) as GameObject;
            }
            _filler.transform.SetParent(transform);
            RectTransform fillerRect = _filler.GetComponent<RectTransform>();
            UIUtil.SetDefaultScale( fillerRect );
            UIUtil.SetPivotAndAnhors(fillerRect, new Vector2(0.5f,0.5f), Vector2.zero, Vector2.one);
            fillerRect.sizeDelta = new Vector2(0f,0f);
            _filler.transform.SetAsLastSibling();
            _filler.SetActive(false);            
        }

        public void StartCoolDown()
        {
            // Without a Button, or with a cooldown of zero or less, nothing starts and the button
            // stays usable.
            if ( _button == null || _coolDownTime <= 0f )
            {
                return;
            }

            _coolDownStarted = true;
            UIUtil.SetInteractability(_button, false);
            _filler.SetActive(true);
            UIHelper.Instance.StartTimer(_coolDownTime,this);
        }
        void Update()
        {
            if (!_coolDownStarted)
            {
                return;
            }
            float time = UIHelper.Instance.GetTimeLeft(this);
            if ( time <= 0 )
            {
                _coolDownStarted = false;
                UIUtil.SetInteractability(_button, true);
                _filler.SetActive(false);
            }            
            
            if ( _fillerImage && _fillerImage.enabled )
            {
                // The fill shrinks with the time left: with _coolDownTime 2 and 0.5 s left,
                // fillAmount is 0.25.
                _fillerImage.fillAmount = time / _coolDownTime;
            }

            if ( _countDownText && _countDownText.gameObject.activeSelf)
            {
                // The "00" format pads to two digits, so 7 seconds left shows as 07.
                _countDownText.text = time.ToString("00");
            }
        }


    }
}
