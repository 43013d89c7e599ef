/*
 * Calls a static Java helper method; the using block disposes the class handle afterward.
 */
using UnityEngine;

internal class TelbetorPromotionAndroid
{
    public static void Show()
    {
        using (var klass = new AndroidJavaClass("com.telbetor.promotion.Unity3d.Unity3dHelper"))
        {
            klass.CallStatic("showPromotion");
        }
    }
}
