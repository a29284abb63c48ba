/*
 * Empty PropertyAttribute marker; ClickablePageArea applies it to its serialized metadata field.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute
{
}
