/*
 * One reward a SKU grants: a type string, a quantity and, for packs, a pack id.
 */
namespace ValidationAndParsing {
    public class FulfillmentItem {
        public string FulfillmentType;
        public int Quantity;
        public string PackId;

        public override string ToString() {
            return string.Format("FulfillmentType: {0}, PackId: {1}, Quantity: {2}", FulfillmentType, PackId, Quantity);
        }
    }
}
