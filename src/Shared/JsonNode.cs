using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Shared
{
    /// <summary>
    /// A JSON value read by key or by its children; a missing key gives a node whose Node is null.
    /// </summary>
    public class JsonNode
    {
        public System.Text.Json.Nodes.JsonNode Node { get; }

        public JsonNode(System.Text.Json.Nodes.JsonNode node)
        {
            Node = node;
        }

        public static JsonNode Parse(string json) => new JsonNode(System.Text.Json.Nodes.JsonNode.Parse(json));

        public JsonNode this[string key] => new JsonNode(Node is JsonObject obj && obj.TryGetPropertyValue(key, out var child) ? child : null);

        /// <summary>
        /// The node itself, whose items Values gives.
        /// </summary>
        public JsonNode AsArray => this;

        /// <summary>
        /// The items of an array or the values of an object, in order.
        /// </summary>
        public IEnumerable<JsonNode> Values => Node switch
        {
            JsonArray array => array.Select(item => new JsonNode(item)),
            JsonObject obj  => obj.Select(pair => new JsonNode(pair.Value)),
            _               => Enumerable.Empty<JsonNode>()
        };

        /// <summary>
        /// A string as is, a number or true/false as written, null for null.
        /// </summary>
        public string Value => Node == null ? null : Node.GetValueKind() == JsonValueKind.String ? Node.GetValue<string>() : Node.ToJsonString();

        /// <summary>
        /// An object of numbers keyed by numbers, e.g. {"0": 2, "1": 0}, in its written order.
        /// </summary>
        public Dictionary<int, int> AsIntDictionary => Node.AsObject().ToDictionary(pair => int.Parse(pair.Key), pair => pair.Value.GetValue<int>());
    }
}
