// Stand-in for Spine.Skeleton: the skeleton's slots, found by name, with their attachments.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        readonly List<Slot> slots = new List<Slot>();

        internal Skeleton(IEnumerable<string> slotNames)
        {
            foreach (string name in slotNames)
            {
                slots.Add(new Slot(name));
            }
        }

        /// <summary>The slot with that name, or null.</summary>
        public Slot FindSlot(string slotName)
        {
            return slots.Find(s => s.Name == slotName);
        }

        /// <summary>Shows the named attachment in the slot; a null name clears it. Throws for an unknown slot.</summary>
        public void SetAttachment(string slotName, string attachmentName)
        {
            Slot slot = FindSlot(slotName);
            if (slot == null)
            {
                throw new Exception("Slot not found: " + slotName);
            }
            slot.Attachment = attachmentName == null ? null : new Attachment();
        }
    }
}
