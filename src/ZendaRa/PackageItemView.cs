/*
 * Displays one package item's icon, name and description. InitOnce finds the child elements under
 * box_2, fills them using the id from PackageItemContext.Instance, then registers the close click.
 * That click plays a sound and pops the context, and OnExit destroys the view object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    public class PackageItemView : BaseView
    {
        private Button returnBtn;
        private Image iconSprite;
        private Text nameText;
        private Text descriptionText;
        public PackageItemView()
        {

        }

        public override void OnEnter(BaseContext context)
        {
            base.OnEnter(context);
        }

        public override void OnExit(BaseContext context)
        {
            base.OnExit(context);
            Destroy(gameObject);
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
            // Init must run before Register, because the listener is attached to the returnBtn
            // that Init finds.
            Init();
            Register();
        }

        private void Init()
        {
            returnBtn = transform.Find("box_2/Button_close").GetComponent<Button>();
            iconSprite = transform.Find("box_2/icon").GetComponent<Image>();
            nameText = transform.Find("box_2/name").GetComponent<Text>();
            descriptionText = transform.Find("box_2/description").GetComponent<Text>();
            // The id comes from the static PackageItemContext.Instance rather than the context
            // argument, so one must first be built with the id constructor; that id keys both the
            // bagpack sprite collection and itemDataDictionary.
            iconSprite.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["bagpack"][PackageItemContext.Instance.id];
            nameText.text = global::GameData.Instance.itemDataDictionary[PackageItemContext.Instance.id].Name;
            descriptionText.text = global::GameData.Instance.itemDataDictionary[PackageItemContext.Instance.id].Description;
        }

        private void Register()
        {
            returnBtn.onClick.AddListener(OnRetrunButtonClick);
        }

        private void OnRetrunButtonClick()
        {
            AudioManager.Instance.PlayTone("UI_Click");
            Singleton<ContextManager>.Instance.Pop();
        }
    }
}
