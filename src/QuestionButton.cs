using UnityEngine;

/// <summary>
/// Sits on each save/load slot toggle; id is the slot number.
/// </summary>
public class QuestionButton : MonoBehaviour
{
    public int id;
}
