using UnityEngine;

namespace EZGUI.Common
{
	public abstract class EZUIPanelBase
	{
        /// <summary> 是否移除面板 </summary>
        public bool isRemove = false;

        /// <summary>
		/// 初始化信息
		/// </summary>
		protected abstract void InitInfo();

		/// <summary>
		/// 销毁
		/// </summary>
		public abstract void Destroy();

        public abstract void Update();
    }
}
