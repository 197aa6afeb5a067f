/*
 * A MinionPanel subtype that adds no members of its own.
 */
using UnityEngine;

public class ElectricMinionPanel : MinionPanel {
}
