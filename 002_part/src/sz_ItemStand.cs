/// アイテム販売の状態等を扱う

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the product entries for skill items and looks them up by product name or by enum value.
/// </summary>
public class sz_ItemStand : MonoBehaviour {
    public List<Element> m_product_list;

    /// <summary>
    /// Awake sets this to the most recently awakened instance.
    /// </summary>
    public static sz_ItemStand V;

    [System.Serializable]
    public class Element {
        public string name;
        public dlc_reservedProduct product;
        public PlayerSkill skill;
        public int numOfSkills;
        public int Price_AppDriver;
        public int Price_DistancePoint;
    }

    /// <summary>
    /// Adds one entry for each of the ten skill products; the skill comes from
    /// dlc_skillItemInfo.GetSkill. Names containing "_a" get 10 skills and the others get 25, so
    /// dlc_continue_a gives 10 and dlc_continue_b gives 25; both prices stay at 0.
    /// </summary>
    private void SetUpProductList() {
        dlc_reservedProduct[] prods = new dlc_reservedProduct[] {
                dlc_reservedProduct.dlc_continue_a,     dlc_reservedProduct.dlc_continue_b,
                dlc_reservedProduct.dlc_dashspeed_a,    dlc_reservedProduct.dlc_dashspeed_b,
                dlc_reservedProduct.dlc_timeslow_a,     dlc_reservedProduct.dlc_timeslow_b,
                dlc_reservedProduct.dlc_highjump_a,     dlc_reservedProduct.dlc_highjump_b,
                dlc_reservedProduct.dlc_freeturn_a,     dlc_reservedProduct.dlc_freeturn_b,
            };

        foreach (dlc_reservedProduct prod in prods) {
            Element p = new Element() {
                    name            = prod.ToString(),
                    product         = prod,
                    skill           = dlc_skillItemInfo.GetSkill(prod),
                    numOfSkills     = prod.ToString().Contains("_a") ? 10 : 25,
                };
            m_product_list.Add(p);
        }
    }

    /// <summary>
    /// Compares the name of the product enum, not the name field. It returns the first match; if
    /// there is none, it returns false with NONE and -1.
    /// </summary>
    public bool Check(string prodname, out PlayerSkill skill, out int num) {
        Element target = null;
        foreach(Element e in m_product_list) {
            if (e.product.ToString() == prodname) {
                target = e;
                break;
            }
        }

        if (target == null) {
            skill = PlayerSkill.NONE;
            num = -1;
            return false;
        }

        skill = target.skill;
        num = target.numOfSkills;
        return true;
    }

    /// <summary>
    /// Searches by enum value and returns the first match, or null.
    /// </summary>
    private Element FindElement(dlc_reservedProduct prod) {
        foreach (Element e in m_product_list) {
            if (e.product == prod) {
                return e;
            }
        }
        return null;
    }

    /// <summary>
    /// Searches by the name field, which can differ from the product if it was edited in the
    /// Inspector.
    /// </summary>
    public Element FindElement(string prod_name) { // This is the overload
        foreach (Element e in m_product_list) {
            if (e.name == prod_name) {
                return e;
            }
        }
        return null;
    }

    void Awake() {
        V = this;
    }
}
