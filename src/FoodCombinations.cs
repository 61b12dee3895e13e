/*
 * Maps three-part food keys (Triplet) to dress rewards. The serialized combinations list is copied
 * into a dictionary when the singleton initializes, and Drop rebuilds it. On a duplicate key the
 * first entry wins and later ones are logged. Apply dresses the duck when a key matches. GetDress
 * returns the matched dress or null. GetCombination works in reverse, from a dress back to its
 * key.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Food combination.
/// </summary>
[System.Serializable]
public class FoodCombination {
    public string name;
    public Triplet combination;

    public Dress dress;
    public bool opened;
}

/// <summary>
/// Food combinations.
/// </summary>
public class FoodCombinations : MonoSingleton<FoodCombinations>
{
    public List<FoodCombination> combinations;
    public Dictionary<Triplet, FoodCombination> combinationsList = new Dictionary<Triplet, FoodCombination>();

    protected override void Init () {

        base.Init();

        for (int i = 0; i < combinations.Count; i++) {
            // Duplicate keys keep the earlier list entry, so reordering the inspector list changes
            // which dress wins.
            if (combinationsList.ContainsKey(combinations[i].combination)) {
                Debug.Log("Combination " + combinations[i].combination + " already exists (" + combinations[i].name + " duplicates " + combinationsList[combinations[i].combination].name + ")");
                continue;
            }

            combinationsList.Add(combinations[i].combination, combinations[i]);
        }
    }

    public void Drop() {
        
        // Assigns a new dictionary instead of clearing the old one, so anyone still holding the
        // previous dictionary keeps its old entries.
        combinationsList = new Dictionary<Triplet, FoodCombination>();

        for (int i = 0; i < combinations.Count; i++) {
            if (combinationsList.ContainsKey(combinations[i].combination)) {
                Debug.Log("Combination " + combinations[i].combination + " already exists (" + combinations[i].name + " duplicates " + combinationsList[combinations[i].combination].name + ")");
                continue;
            }

            combinationsList.Add(combinations[i].combination, combinations[i]);
        }

    }

    void Update() {
        
    }

    public void Apply(Triplet t) {

        if (combinationsList.ContainsKey(t)) {
            // The true flag is passed through to the duck's DressUp together with the matched
            // dress.
            Duck.Instance().DressUp(combinationsList[t].dress, true);
        }
    }

    public Dress GetDress(Triplet t) {

        if (combinationsList.ContainsKey(t))
        {
            return combinationsList[t].dress;
        }

        return null;
 
    }

    public Triplet GetCombination(Dress dress)
    {

        // The first pass compares stored dresses with dress.prefab and the second compares them
        // with the dress itself; the first match in either pass is returned.
        foreach (KeyValuePair<Triplet, FoodCombination> fcTriplet in combinationsList)
        {
            if (fcTriplet.Value.dress == dress.prefab)
            {
                return fcTriplet.Key;
            }
        }

        for (int i = 0; i < combinations.Count; i++) 
        {
            if (combinations[i].dress == dress) {
                return combinations[i].combination;
            }
        }

        // (-1, -1, -1) is the result when neither pass finds the dress.
        return new Triplet(-1, -1, -1);

    }
}
