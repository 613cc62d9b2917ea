/*
 * Lists the input method choices: two digital variants and None.
 */
using UnityEngine;

public enum inputMethods {
    Digital,
    Digital_2,
    None
}
