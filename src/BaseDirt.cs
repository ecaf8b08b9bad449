/*
 * Stores per-vertex dirt in the red channel of this object's mesh colors. Clean sets it to zero,
 * Dirt adds a random amount capped at 1, and FullDirt adds 1. Setting the dirt flag triggers one
 * Dirt on the next Update.
 */
using UnityEngine;

public class BaseDirt : MonoBehaviour
{

  private Mesh sourceMesh_;

  public bool dirt;

  void Awake()
  {
    sourceMesh_ = GetComponent<MeshFilter>().mesh;
    // Clean runs here so the mesh has one color per vertex before Dirt or FullDirt read colors[i].
    Clean();
  }

  // Update is called once per frame
  void Update()
  {
    if (dirt)
    {
      Dirt();
      dirt = false;
    }
  }

  public void FullDirt()
  {
    Vector3[] vertices = sourceMesh_.vertices;
    Color[] colors = new Color[vertices.Length];

    for (int i = 0; i < vertices.Length; i++)
    {
      float amount = sourceMesh_.colors[i].r += 1;

      colors[i] = new Color(amount, 0, 0);
    }
    sourceMesh_.colors = colors;
  }


  /// <summary>
  /// Dirt the floor by a random amount
  /// </summary>
  public void Dirt()
  {
    Vector3[] vertices = sourceMesh_.vertices;
    Color[] colors = new Color[vertices.Length];

    for (int i = 0; i < vertices.Length; i++)
    {
      // Example: a red value of 0.7 plus a roll of 0.5 gives 1.2, which is stored as 1.
      float amount = sourceMesh_.colors[i].r += Random.Range(0.0f, 1.0f);

      if (amount > 1)
      {
        amount = 1;
      }

      colors[i] = new Color(amount, 0, 0);
    }
    sourceMesh_.colors = colors;
  }

  /// <summary>
  /// Clean the floor
  /// </summary>
  public void Clean()
  {
    Vector3[] vertices = sourceMesh_.vertices;
    Color[] colors = new Color[vertices.Length];

    for (int i = 0; i < vertices.Length; i++)
    {
      colors[i] = new Color(0, 0, 0);
    }
    sourceMesh_.colors = colors;
  }
}
