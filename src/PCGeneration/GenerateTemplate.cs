using System;
using System.Collections.Generic;
using UnityEngine;

namespace PCGeneration
{
    /// <summary>
    /// The objects a pre-created location places on its map, each at its map position with its
    /// spawn parameters.
    /// </summary>
    [Serializable]
    public class GenerateTemplate
    {
        [Serializable]
        public class TemplateObject
        {
            public ICanBeInTemplate prefab;
            public Vector2 position;
            public List<KeyValuePairSer> parameters = new List<KeyValuePairSer>();
        }

        public List<TemplateObject> objects = new List<TemplateObject>();

        public void Spawn()
        {
            foreach (TemplateObject templateObject in objects)
            {
                templateObject.prefab.Spawn(templateObject.position.x, templateObject.position.y, templateObject.parameters);
            }
        }
    }
}
