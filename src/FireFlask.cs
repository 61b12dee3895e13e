using UnityEngine;


/// <summary>
/// Fire flask.
/// </summary>
public class FireFlask : MutationFlask
{
    public string mutationName;


    /// <summary>
    /// Applies the named mutation one second after eating; an unknown name does nothing.
    /// </summary>
    public override void OnEat()
    {    
        Debug.Log("Fire flask eaten");
        Mutation m = MutationsController.Instance().GetMutation(mutationName);
        if (m != null) {
            DefferedExecution.Instance().Execute(delegate { 
                Duck.Instance().ApplyMutation(m, false, true);
                // Redresses after the mutation so the new look includes it.
                Duck.Instance().DressUp();
            }, 1);
        }
    }
}
