/*
 * Read-only Json.NET converter base: the subclass picks which concrete T to build from the loaded
 * JSON object, then the serializer fills in its members.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public abstract class CustomJsonConverter<T> : JsonConverter {

    protected abstract T Create(Type objectType, JObject jObject);

    public override bool CanConvert(Type objectType) {
        return typeof(T).IsAssignableFrom(objectType);
    }

    public override object ReadJson(JsonReader reader, Type objectType,
                                    object existingValue, JsonSerializer serializer)
    {
        // Skip null values
        if (reader.TokenType == JsonToken.Null)
        {
            return null;
        }

        var jObject = JObject.Load(reader);
        var target = Create(objectType, jObject);

        // JObject.Load has consumed the original reader, so Populate is fed a fresh reader over
        // the same object.
        serializer.Populate(jObject.CreateReader(), target);
        return target;
    }

    public override void WriteJson(JsonWriter writer, object value,
                                   JsonSerializer serializer) {
        // Only reading is supported; serializing through this converter throws.
        throw new NotSupportedException();
    }
}
