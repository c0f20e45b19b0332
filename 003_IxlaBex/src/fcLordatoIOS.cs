/*
 * Subclass of fcLordatoManager that adds nothing and uses its defaults.
 */
using UnityEngine;

public class fcLordatoIOS : fcLordatoManager
{
}
