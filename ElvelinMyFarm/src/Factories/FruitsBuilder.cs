/*
 * Picks a random fruit name from five fixed names and turns it into a BaseEntity sprite. GetRandom
 * stores the name in the builder and Build loads the image at Images/Fruits/<name>.png, so
 * GetRandom must run first; otherwise the null name concatenates as an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Interfaces;
using CocosSharp;

namespace Elvelin.MyFarm.Factories
{
	public class FruitsBuilder
	{
		private readonly List<string> _fruitNames;
		private GlobalSettings _globalSettings;

		private BaseEntity _buildedObject;
		private string _fruitName;

        public FruitsBuilder()
        {
            _fruitNames = new List<string>
            {
            "strawberry"
            ,"apple"
            ,"pear"
            ,"pumpkin"
            ,"carrot"
            };

            _globalSettings = GlobalSettings.Instance;
        }

        public FruitsBuilder GetRandom()
        {
            _fruitName = _fruitNames.OrderBy(x => Guid.NewGuid()).FirstOrDefault();
            return this;
        }

        public BaseEntity Build(bool useScale = true)
        {
            var fruit = new BaseEntity("Images/Fruits/" + _fruitName + ".png");
            return fruit;
        }
    }
}
