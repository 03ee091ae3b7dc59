/*
 * Replaces the texture drawn in named slots of Spine skeletons and plays weapon-switch animations.
 * Two paths drive it: skin-change events from an AnimationBridge, and direct equipment calls
 * through ChangeSlotTexture. Both paths end in CreateRegionAttachmentByTexture. It copies the
 * placement of a slot's current region attachment into a new attachment backed by a whole-texture
 * atlas region from CreateRegion and a fresh Sprites/Default material. Cloth and helmet textures
 * go to the skeleton on the child named Body, and shoes go to the skeleton on this object.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;
using System;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// One inspector entry. When a skin-change event whose name equals eventName arrives, texture
/// replaces the attachment in the slot named slotName on this object's skeleton.
/// </summary>
[Serializable]
public class TextureRegister
{
    public string eventName;
    public string slotName;
    public Texture2D texture;
}

[RequireComponent(typeof(SkeletonAnimation))]
public class SkinChanger : MonoBehaviour
{
    public TextureRegister[] textureRegister;
    SkeletonAnimation anim;
    AnimationBridge animationBridge;

    void Start()
    {
        anim = GetComponent<SkeletonAnimation>();
        animationBridge = GetComponent<AnimationBridge>();
        // Without an AnimationBridge nothing subscribes, so the textureRegister entries are never
        // applied.
        if (animationBridge != null)
            animationBridge.SkinChangeEvent += OnSkinChanged;
    }

    void OnSkinChanged(object sender, SkinChangeEventArgs e)
    {
        for (int i = 0; i < textureRegister.Length; i++)
        {
            // Every matching entry is applied, so one event can change several slots. A slot that
            // is not found, or that has no region attachment, is skipped by the null checks in
            // CreateRegionAttachmentByTexture.
            if (e.eventName.Equals(textureRegister[i].eventName))
            {
                CreateRegionAttachmentByTexture(anim.skeleton.FindSlot(textureRegister[i].slotName), textureRegister[i].texture);
            }
        }
    }

    /// <summary>
    /// Returns the new material. It returns null and leaves the slot unchanged when the slot is
    /// null, the attachment is not a RegionAttachment, or the texture is null.
    /// </summary>
    public Material CreateRegionAttachmentByTexture(Slot slot, Texture2D texture)
    {
        if (slot == null) return null;

        var region = slot.Attachment as RegionAttachment;
        if (region == null)
        {
            return null;
        }

        if (texture == null)
        {
            return null;
        }
        var newRegion = new RegionAttachment(region.Name);
        newRegion.RendererObject = CreateRegion(texture);
        // Size, offset and transform come from the old attachment, so the new texture is stretched
        // to the old size and position. For example, a 256x128 texture on a 100x50 region draws at
        // 100x50.
        newRegion.Width = region.Width;
        newRegion.Height = region.Height;
        newRegion.offset = region.offset;
        newRegion.Path = region.Path;
        newRegion.X = region.X;
        newRegion.y = region.Y;
        newRegion.Rotation = region.Rotation;
        newRegion.ScaleX = region.ScaleX;
        newRegion.ScaleY = region.ScaleY;
        // Maps the whole texture, with u from 0 to 1 and v from 1 to 0, without rotation.
        newRegion.SetUVs(0, 1, 1, 0, false);


        var mat = new Material(Shader.Find("Sprites/Default"));
        // The atlas page's renderer object is set to this material next, and spine-unity uses that
        // object to pick the slot's material.
        mat.mainTexture = texture;
        (newRegion.RendererObject as AtlasRegion).page.rendererObject = mat;
        slot.Attachment = newRegion;

        return mat;
    }

    /// <summary>
    /// Works like the region version, but for mesh slots. It takes the old mesh's bones, edges,
    /// triangles and vertices so the shape and weighting stay the same.
    /// </summary>
    public Material CreateMeshAttachmentByTexture(Slot slot, Texture2D texture)
    {
        if (slot == null) return null;

        var mesh = slot.Attachment as MeshAttachment;
        if (mesh == null)
            return null;

        if (texture == null)
        {
            return null;
        }

        var newMesh = new MeshAttachment(mesh.Name);
        newMesh.RendererObject = CreateRegion(texture);

        newMesh.Path = mesh.Path;
        newMesh.Bones = mesh.Bones;
        newMesh.Edges = mesh.Edges;
        newMesh.Triangles = mesh.triangles;
        newMesh.Vertices = mesh.Vertices;
        newMesh.WorldVerticesLength = mesh.WorldVerticesLength;
        newMesh.HullLength = mesh.HullLength;
        newMesh.RegionRotate = false;

        newMesh.RegionU = 0;
        newMesh.RegionV = 1;
        newMesh.RegionU2 = 1;
        newMesh.RegionV2 = 0;
        newMesh.RegionUVs = mesh.RegionUVs;
        newMesh.UpdateUVs();

        var mat = new Material(Shader.Find("Sprites/Default"));
        mat.mainTexture = texture;
        (newMesh.RendererObject as AtlasRegion).page.rendererObject = mat;
        slot.Attachment = newMesh;
        return mat;


    }

    /// <summary>
    /// Builds an unrotated atlas region and page, both sized to the full texture. The page's
    /// renderer object is left for the caller to set.
    /// </summary>
    AtlasRegion CreateRegion(Texture2D texture)
    {
        var ar = new AtlasRegion();
        ar.width = texture.width;
        ar.height = texture.height;
        ar.originalWidth = texture.width;
        ar.originalHeight = texture.height;
        ar.rotate = false;
        ar.page = new AtlasPage();
        ar.page.name = texture.name;
        ar.page.width = texture.width;
        ar.page.height = texture.height;
        ar.page.uWrap = TextureWrap.ClampToEdge;
        ar.page.vWrap = TextureWrap.ClampToEdge;
        return ar;
    }

    public void ChangeSlotTexture(ItemType itemType, string id)
    {
        switch (itemType)
        {
            case ItemType.Cloth:
                var clothSpriteName = GameData.Instance.equipDataDictionary[id].iconName;
                var clothSpriteTexture = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["playerEquip"][clothSpriteName[0]].texture;
                CreateRegionAttachmentByTexture(transform.Find("Body").GetComponent<SkeletonAnimation>().skeleton.FindSlot("fangdanyi"), clothSpriteTexture);
                break;
            case ItemType.Gun:
                StopCoroutine("ChangeGunAnimation");
                StartCoroutine("ChangeGunAnimation", id);
                break;
            case ItemType.Helmet:
                // When profile 0's MainMissionProgress is "3020", the helmet id is ignored and
                // ChangeHead applies the zombie textures instead.
                if (GameData.Instance.profileDictionary["0"].MainMissionProgress == "3020")
                {
                    ChangeHead();
                }
                else
                {
                    var helmetSpriteName = GameData.Instance.equipDataDictionary[id].iconName;
                    var heltmetSpriteTexture = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["playerEquip"][helmetSpriteName[0]].texture;
                    CreateRegionAttachmentByTexture(transform.Find("Body").GetComponent<SkeletonAnimation>().skeleton.FindSlot("toukui"), heltmetSpriteTexture);
                }
                break;
            case ItemType.Shoe:
                // Shoes use iconName entries 1 and 2. Entry 1 goes to slots xie1 and xie3, and
                // entry 2 goes to xie2 and xie4, on this object's skeleton rather than Body's.
                var shoeSpriteName = GameData.Instance.equipDataDictionary[id].iconName;
                //role, change shoe
                var shoeSpriteTexture1 = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["playerEquip"][shoeSpriteName[1]].texture;
                CreateRegionAttachmentByTexture(transform.GetComponent<SkeletonAnimation>().skeleton.FindSlot("xie1"), shoeSpriteTexture1);

                var shoeSpriteTexture2 = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["playerEquip"][shoeSpriteName[2]].texture;
                CreateRegionAttachmentByTexture(transform.GetComponent<SkeletonAnimation>().skeleton.FindSlot("xie2"), shoeSpriteTexture2);

                var shoeSpriteTexture3 = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["playerEquip"][shoeSpriteName[1]].texture;
                CreateRegionAttachmentByTexture(transform.GetComponent<SkeletonAnimation>().skeleton.FindSlot("xie3"), shoeSpriteTexture3);

                var shoeSpriteTexture4 = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["playerEquip"][shoeSpriteName[2]].texture;
                CreateRegionAttachmentByTexture(transform.GetComponent<SkeletonAnimation>().skeleton.FindSlot("xie4"), shoeSpriteTexture4);
                break;
        }
    }

    public void ChangeHead()
    {
        var tkSpriteTexture = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["zombie"]["tk0"].texture;
        var tou = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["zombie"]["tou2"].texture;
        CreateRegionAttachmentByTexture(transform.Find("Body").GetComponent<SkeletonAnimation>().skeleton.FindSlot("toukui"), tkSpriteTexture);
        CreateRegionAttachmentByTexture(transform.Find("Body").GetComponent<SkeletonAnimation>().skeleton.FindSlot("tou"), tou);
    }

    IEnumerator ChangeGunAnimation(string id)
    {
        var weaponInitialSkinName = GameData.Instance.weaponDataDictionary[id].iconName;

        // Looping is turned off on both skeletons so the switch animation plays once. The
        // animation name is "switchGun" plus the first entry of the weapon's iconName.
        transform.Find("Body").GetComponent<SkeletonAnimation>().loop = false;
        transform.GetComponent<SkeletonAnimation>().loop = false;
        transform.Find("Body").GetComponent<SkeletonAnimation>().AnimationName = "switchGun" + weaponInitialSkinName[0];
        transform.GetComponent<SkeletonAnimation>().AnimationName = "switchGun" + weaponInitialSkinName[0];
        // The wait uses only Body's animation length. WaitForSeconds counts scaled time, so a
        // Time.timeScale of 0 holds the switch pose until time resumes.
        var time = transform.Find("Body").GetComponent<SkeletonAnimation>().skeleton.data.FindAnimation("switchGun" + weaponInitialSkinName[0]).duration;

        yield return new WaitForSeconds(time);

        // Both skeletons then loop the matching idle animation.
        transform.Find("Body").GetComponent<SkeletonAnimation>().loop = true;
        transform.GetComponent<SkeletonAnimation>().loop = true;
        transform.Find("Body").GetComponent<SkeletonAnimation>().AnimationName = "idle" + weaponInitialSkinName[0];
        transform.GetComponent<SkeletonAnimation>().AnimationName = "idle" + weaponInitialSkinName[0];

    }
}
