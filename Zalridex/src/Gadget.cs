/*
 * Name and ID pair that identifies a gadget in core messages.
 */
namespace Zalridex
{
    public class Gadget
    {
        public string GadgetName { get; set; }
        public string GadgetID { get; set; }
    }
}
