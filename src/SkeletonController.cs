/*
 * Collects the skeleton's child mesh and sprite renderers on Init and remembers each one's
 * starting sorting order. Layer and order can then be set for the whole character at once while
 * the parts keep their relative layering. It also finds the FollowRotator and BoneFollowController
 * and can switch the Animator off or on, with an optional timed switch back. Init must run before
 * the sorting properties, because they read the arrays it fills.
 */
using UnityEngine;
using Spine.Unity;
using ZendaRa.StrategyGameKit;

public class SkeletonController : MonoBehaviour
{
    private int sortingOrder;
    public int SortingOrder
    {
        get
        {
            return sortingOrder;
        }
        set
        {
            sortingOrder = value;
            for (int index = 0; index < meshRenderer.Length; index++)
            {
                // Offsets are taken from the initial orders, not the current ones: initial orders
                // 0, 2 and 5 with SortingOrder 10 become 10, 12 and 15, and setting 20 later gives
                // 20, 22 and 25.
                meshRenderer[index].sortingOrder = value + meshRendererInitSortingOrder[index];
            }
            for (int index = 0; index < spriteRenderer.Length; index++)
            {
                spriteRenderer[index].sortingOrder = value + spriteRendererInitSortingOrder[index];
            }
        }
    }

    private string sortingLayerName;
    public string SortingLayerName
    {
        get
        {
            return sortingLayerName;
        }
        set
        {
            sortingLayerName = value;
            for (int index = 0; index < meshRenderer.Length; index++)
            {
                meshRenderer[index].sortingLayerName = value;
            }
            for (int index = 0; index < spriteRenderer.Length; index++)
            {
                spriteRenderer[index].sortingLayerName = value;
            }
        }
    }

    private int total = 0;
    public int SortingOrderAVG
    {
        get
        {
            total = 0;
            for (int index = 0; index < meshRenderer.Length; index++)
            {
                total += meshRenderer[index].sortingOrder;
            }
            for (int index = 0; index < spriteRenderer.Length; index++)
            {
                total += spriteRenderer[index].sortingOrder;
            }
            // Integer division truncates, so orders 1 and 2 average to 1. With no renderers the
            // divisor is zero and the division throws.
            return total / (meshRenderer.Length + spriteRenderer.Length);
        }

    }

    [HideInInspector]
    public FollowRotator FollowRotator;
    [HideInInspector]
    public BoneFollowController BoneFollowController;
    public bool LegLosed = false;

    public SkeletonAnimation[] SkeletonAnimation;

    private Character character;
    private Animator animator;
    private MeshRenderer[] meshRenderer;
    private int[] meshRendererInitSortingOrder;
    private SpriteRenderer[] spriteRenderer;
    private int[] spriteRendererInitSortingOrder;

    public void Init(Character character)
    {
        this.character = character;
        SkeletonAnimation = GetComponentsInChildren<SkeletonAnimation>();
        // GetComponentsInChildren also returns components on this object itself and, by default,
        // skips inactive children.
        meshRenderer = GetComponentsInChildren<MeshRenderer>();
        animator = GetComponent<Animator>();
        meshRendererInitSortingOrder = new int[meshRenderer.Length];
        for (int index = 0; index < meshRenderer.Length; index++)
        {
            meshRendererInitSortingOrder[index] = meshRenderer[index].sortingOrder;
        }
        spriteRenderer = GetComponentsInChildren<SpriteRenderer>();
        spriteRendererInitSortingOrder = new int[spriteRenderer.Length];
        for (int index = 0; index < spriteRenderer.Length; index++)
        {
            spriteRendererInitSortingOrder[index] = spriteRenderer[index].sortingOrder;
        }

        FollowRotator = GetComponentInChildren<FollowRotator>();
        if (FollowRotator != null)
        {
            FollowRotator.Init();
        }
        BoneFollowController = GetComponent<BoneFollowController>();
        total = 0;
        LegLosed = false;
    }

    public void AnimatorEnabled(bool enabled, float autoReturnTime = 0)
    {
        if (animator != null)
        {
            // Any pending timed switch is cancelled first. AnimatorEnabled(false, 2) disables now
            // and re-enables after 2 seconds unless another call comes in between; with
            // autoReturnTime 0 the change stays. A null Animator makes the call do nothing.
            CancelInvoke("AnimatorEnabledSwitch");
            animator.enabled = enabled;
            if (autoReturnTime > 0)
            {
                Invoke("AnimatorEnabledSwitch", autoReturnTime);
            }
        }
    }

    private void AnimatorEnabledSwitch()
    {
        // Flips the current state instead of restoring a saved one.
        animator.enabled = !animator.enabled;
    }

    public void Reset()
    {
        total = 0;
        LegLosed = false;
    }
}
