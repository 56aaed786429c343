/*
 * Holds a two-dimensional grid of arbitrary values and renders it as text. A cell is addressed by
 * an x index into PoleX and a y index into PoleY. The constructor sizes the grid from the two
 * lists and fills every cell, and ToString then walks it row by row.
 */
using System;
using System.Collections;
using System.Text;

namespace evriVan
{
  public class Matice
  {
    public ArrayList PoleX, PoleY;
    public Object[,] Data;

    public Matice(ArrayList poleX, ArrayList poleY)
    {
      PoleX = poleX;
      PoleY = poleY;
      Data = new Object[poleX.Count, poleY.Count];
      for (int j = 0; j < poleX.Count; j++)
      {
        for (int i = 0; i < poleY.Count; i++)
        {
          // Every cell starts as a boxed int -1, so an untouched grid with two x values and one y
          // value prints as {[-1, -1]}.
          Data[j, i] = -1;
        }
      }
    }

    public override string ToString()
    {
      StringBuilder sbStringBuilder = new StringBuilder();
      sbStringBuilder.Append("{");
      if (Data != null)
      {
        bool first = true;
        for (int row = 0; row < PoleY.Count; row++)
        {
          if (!first)
          {
            sbStringBuilder.Append(", ");
          }
          else
          {
            first = false;
          }
          sbStringBuilder.Append("[");
          bool firstInner = true;
          for (int col = 0; col < PoleX.Count; col++)
          {
            if (!firstInner)
            {
              sbStringBuilder.Append(", ");
            }
            else
            {
              firstInner = false;
            }
            // Data is indexed [x, y], so the outer loop over PoleY gives one bracketed row per y
            // value; strings are quoted and arrays are joined with commas.
            var tmp = Data[col, row];
            if (tmp is string)
            {
              sbStringBuilder.Append('"').Append(tmp).Append('"');
            }
            else if (tmp is Array)
            {
              sbStringBuilder.Append('[');
              sbStringBuilder.Append(string.Join(",", (Object[])tmp));
              sbStringBuilder.Append(']');
            }
            else
            {
              sbStringBuilder.Append(tmp);
            }
          }
          sbStringBuilder.Append("]");
        }
      }

      sbStringBuilder.Append('}');
      return sbStringBuilder.ToString();
    }
  }
}
