using UnityEngine;

// One kind of food a plate can be served: the name of the object dragged onto the plate to fill
// it, the food object shown on the plate and its sprites (the first is shown when served), the
// colour of the eating effect and the global event sent on filling.
[System.Serializable]
public class EdibleData
{
    public string ServingObjectName;
    public GameObject FoodUneatenGameObj;
    public Sprite[] FoodStates;
    public Color FoodColor;
    public string OnFillGlobalEventName;
}
