using System;
using System.Collections.Generic;

[Serializable]
/// <summary>
/// описание цитат, в которых сразу прописаны все слова
/// </summary>
public class DialogsData
{
	public string					Name;														// имя этого диалога		
	public int						BackId;														// id заднего фона
	public bool						CanSkip;													// можно ли скипать

	public List<Speech>				Speeches					= new List<Speech>();			// цитаты в этом диалоге
}
