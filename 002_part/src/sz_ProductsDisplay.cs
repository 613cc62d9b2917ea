/*
 * Shows one skill product as one tenth of a texture split into ten rows, and starts a purchase of
 * that product. SetProduct maps each of the ten skill products to a row and shifts the material's
 * UV offset to that row; any other product hides the renderer. Buy hides the ad and then requests
 * an in-app purchase by the product's enum name. It returns false for NONE or when the billing
 * service is unavailable.
 */
using UnityEngine;

public class sz_ProductsDisplay : MonoBehaviour {
    private dlc_reservedProduct m_product;
    int m_numOfEffects; // キャンペーンで配布した場合に前回効果分を加えて2重に設定した個数を書き込む
    Vector2 m_uvScale = Vector2.one;
    Vector2 m_uvOffset = Vector2.zero;

    public void SetProduct(dlc_reservedProduct prod, int numOfEffects) {
        m_product = prod;
        m_numOfEffects = numOfEffects;

        int index = -1;
        switch (prod) {
            case dlc_reservedProduct.dlc_continue_a:
                index = 0;
                break;
            case dlc_reservedProduct.dlc_continue_b:
                index = 1;
                break;

            case dlc_reservedProduct.dlc_dashspeed_a:
                index = 2;
                break;
            case dlc_reservedProduct.dlc_dashspeed_b:
                index = 3;
                break;

            case dlc_reservedProduct.dlc_timeslow_a:
                index = 4;
                break;
            case dlc_reservedProduct.dlc_timeslow_b:
                index = 5;
                break;

            case dlc_reservedProduct.dlc_highjump_a:
                index = 6;
                break;
            case dlc_reservedProduct.dlc_highjump_b:
                index = 7;
                break;

            case dlc_reservedProduct.dlc_freeturn_a:
                index = 8;
                break;
            case dlc_reservedProduct.dlc_freeturn_b:
                index = 9;
                break;
        }

        if (index < 0) {
            renderer.enabled = false;
            return;
        }

        renderer.enabled = true;
        m_uvScale = new Vector2(1.0f, 0.1f);
        // Each row is 0.1 of the texture height; for example, dlc_timeslow_a gives index 4, an
        // offset of 0.4 and a visible band from 0.4 to 0.5.
        m_uvOffset = new Vector2(0.0f, index * 1.0f / 10.0f);

        // Reading renderer.material gives this renderer its own material instance, so other
        // objects that share the material are not shifted.
        renderer.material.SetTextureScale("_MainTex", m_uvScale);
        renderer.material.SetTextureOffset("_MainTex", m_uvOffset);
    }

    public bool Buy() {
        if (m_product == dlc_reservedProduct.NONE) {
            return false;
        }

        // The purchase is not started while the billing service reports that it is unavailable,
        // and the ad is then left as it was.
        if (!G.AC_InAppBilling.IsAvailabeToInAppBillingService()) {
            return false;
        }

        AdManager.HideAd();
        G.AC_InAppBilling.IAB_PURCHASE(m_product.ToString());
        return true;
    }
}
