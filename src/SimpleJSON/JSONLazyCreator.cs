namespace SimpleJSON
{
	/// <summary>
	/// Stands for a missing element of a node. The first assignment creates a JSONArray holding the
	/// value and adds it to that node; later assignments go to the same array.
	/// </summary>
	public class JSONLazyCreator : JSONNode
	{
		private JSONNode m_Node;
		private JSONArray m_Array;

		public JSONLazyCreator(JSONNode aNode)
		{
			m_Node = aNode;
		}

		private JSONArray Create()
		{
			if (m_Array == null)
			{
				m_Array = new JSONArray();
				m_Node.Add("", m_Array);
			}
			return m_Array;
		}

		public override JSONNode this[int aIndex]
		{
			set { Create()[aIndex] = value; }
		}
		public override JSONNode this[string aKey]
		{
			set { Create()[aKey] = value; }
		}
		public override void Add(string aKey, JSONNode aItem)
		{
			Create().Add(aKey, aItem);
		}
	}
}
