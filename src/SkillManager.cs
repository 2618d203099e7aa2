using UnityEngine;

/// <summary>
/// The starter object's skill component; registered in Globals.MSkillManager.
/// </summary>
public class SkillManager : MonoBehaviour
{
}
