/*
 * Popup that shows one item's icon, name and description and closes through its close button.
 * InitOnce fills the display, then registers the button. The close handler plays the click sound
 * and pops the context, and OnExit destroys the view object instead of hiding it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    public class ComposeItemView : BaseView {
        private Button returnBtn;
        private Image iconSprite;
        private Text nameText;
        private Text descriptionText;
        public override void OnEnter(BaseContext context)
        {
            base.OnEnter(context);
        }

        public override void OnExit(BaseContext context)
        {
            base.OnExit(context);
            Destroy(this.gameObject);
        }

        public override void OnPause(BaseContext context)
        {
            base.OnPause(context);
        }

        public override void OnResume(BaseContext context)
        {
            base.OnResume(context);
        }

        public override void InitOnce(BaseContext context)
        {
            base.InitOnce(context);

            Init();
            Register();
        }

        private void Init() {
            returnBtn = transform.Find("box_2/Button_close").GetComponent<Button>();
            iconSprite = transform.Find("box_2/icon").GetComponent<Image>();
            nameText = transform.Find("box_2/name").GetComponent<Text>();
            descriptionText = transform.Find("box_2/description").GetComponent<Text>();

            // Instance is set only by ComposeItemContext's id constructor, so the context must be
            // built with an id. The id keys the bagpack sprites and itemDataDictionary directly,
            // so an id missing from either throws.
            iconSprite.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["bagpack"][ComposeItemContext.Instance.id];
            iconSprite.SetNativeSize();
            nameText.text = global::GameData.Instance.itemDataDictionary[ComposeItemContext.Instance.id].Name;
            descriptionText.text = global::GameData.Instance.itemDataDictionary[ComposeItemContext.Instance.id].Description;
        }
        private void Register()
        {
            returnBtn.onClick.AddListener(OnRetrunButtonClick);
        }
        private void OnRetrunButtonClick()
        {
            // 点击音效
            AudioManager.Instance.PlayTone("UI_Click");
            Singleton<ContextManager>.Instance.Pop();
        }
    }
}
