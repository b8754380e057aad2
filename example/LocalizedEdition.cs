// Scenes of the localized scripts (MenuGUI, GarageManager, CarInput, CarControllerV2 and the task
// managers), joined through their messages.
using UnityEngine;

namespace Example
{
	sealed class LocalizedEdition : Edition
	{
		public override string First { get { return "menu"; } }
	}
}
