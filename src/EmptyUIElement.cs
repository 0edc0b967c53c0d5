/*
 * A maskable graphic that adds no vertices, so it draws nothing.
 */
using UnityEngine.UI;

using System.Collections.Generic;
using UnityEngine;

public class EmptyUIElement : MaskableGraphic
{
    #region Overrides of MaskableGraphic

    protected override void OnFillVBO(List<UIVertex> vbo)
    {
    }

    #endregion
}
