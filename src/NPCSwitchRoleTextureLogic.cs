#region 模块信息
/*************************************************************************
 *  创建时间:    2014/10/11
 *  描述:   		切换角色到小孩子的材质时的修改贴图逻辑
*************************************************************************/
#endregion

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///  切换角色到小孩子的材质时的修改贴图逻辑
/// </summary>
public class NPCSwitchRoleTextureLogic {
  
	private PKControl npc;
	
	/// <summary>
	/// Holds one saved main texture per material, in renderer order and then material order. A
	/// non-empty list means a swap is active.
	/// </summary>
	public List<Texture> TextureBackLst;
	
	private Shader shader;
	/// <summary>
	/// Only BackUpAll fills this list, so a non-empty list marks the translucent covered mode.
	/// </summary>
	public List<Shader> ShaderBackLst;
	
	/// <summary>
	/// Holds colors only for materials that have _Color, so it can be shorter than the other two
	/// lists.
	/// </summary>
	public List<Color> ColorBackLst;
	
	public NPCSwitchRoleTextureLogic(PKControl _npc) {
		
		this.TextureBackLst = new List<Texture>();
		
		this.npc = _npc;
		
		this.shader = Shader.Find("Transparent/Diffuse");
		
		this.ShaderBackLst = new List<Shader>();
		this.ColorBackLst = new List<Color>();
		
	}
	
	
	
	/// <summary>
	/// 备份Texture
	/// </summary>
	public void BackUp(IList<Renderer> _renderLst, Texture _texture) {
		
		//使用前重置
		this.Reset();
		
		int curIndex = 0;
		
		// BackUp calls Reset first, which restores any active swap at once. This way the backup
		// holds the original textures rather than swapped ones.
		for (int i = 0; i < _renderLst.Count; i++) {
			
			Renderer tRender = _renderLst[i];
			if (null == tRender) {
				continue;
			}
			
			//有可能有多个材质
			for (int t = 0; t < tRender.materials.Length; t++) {
				
				//备份当前
				this.TextureBackLst.Add(tRender.materials[t].mainTexture);
				
				curIndex++;
				
				// In Unity, Renderer.materials gives this renderer its own material instances, so
				// the change does not alter a shared material asset.
				tRender.materials[t].mainTexture = _texture;
				
				
			}
		} //~i
		
	}
	
	
	/// <summary>
	/// 还原Texture
	/// </summary>
	public void Restore(IList<Renderer> _renderLst) {
		
		//这个时候要结束了 松手的时候要恢复
		if (this.TextureBackLst.Count <= 0) {
			return;
		}
		
		int curIndex = 0;
		
		// Reads the list back in the same renderer and material order as the backup. The renderers
		// and their material counts must match what was backed up.
		for (int i = 0; i < _renderLst.Count; i++) {
			
			Renderer tRender = _renderLst[i];
			if (null == tRender) {
				continue;
			}
			
			//有可能有多个材质
			for (int t = 0; t < tRender.materials.Length; t++) {
				
				tRender.materials[t].mainTexture = TextureBackLst[curIndex++];
			}
		} //~i
		
		//用完后重置
		this.TextureBackLst.Clear();
		
	}
	
	
	/// <summary>
	/// 切换贴图为“小孩子”的贴图
	/// </summary>
	public void SwitchTexture() {
		
		//在变小的过程中不要重复切换
		if (this.TextureBackLst.Count > 0) {
			// Skips the swap while one is already active or while the NPC is dashing.
			return;
		}
		
		if (npc.BeInDash) {
			return;
		}

		RoleTexture tex= npc.CurRoleTexture;
		
		//备份 并切换贴图
		this.BackUp(tex.GetModelRendererLst(), tex.Texture2Change);
		
		// The restore is scheduled right away, so the child texture only shows for about 0.8
		// seconds.
		this.RestoreTexture();
		
	}
	
	
	
	/// <summary>
	/// The coroutine runs on RoleControl.m_pIns because this class is not a MonoBehaviour.
	/// </summary>
	public void RestoreTexture() {
		
		//开个线程慢慢的做回复
		RoleControl.m_pIns.StartCoroutine(this.restoreTexture(0.8f));
		
	}
	
	
	/// <summary>
	/// 还原为“正常”
	/// </summary>
	/// <returns>The texture.</returns>
	private IEnumerator restoreTexture(float _delay) {
		
		yield return new WaitForSeconds(_delay);
		
		this.restoreTexture();
		
	}
	
	private void restoreTexture() {
		
		// Does nothing while the translucent mode is active, so the delayed texture restore leaves
		// BackUpAll's state to restoreAll.
		if (this.ShaderBackLst.Count > 0) {
			return;
		}
		
		RoleTexture tex = npc.CurRoleTexture;
		this.Restore(tex.GetModelRendererLst());
		
	}
	
	/// <summary>
	/// 冲刺前切换到正常 冲刺碰到目标后要放大的话会有问题
	/// </summary>
	public void BeforeDash() {
		
		// Undoes whichever mode is active, with no delay. The translucent mode goes through
		// restoreAll, which also clears BeCovered.
		if (this.ShaderBackLst.Count > 0) {
			this.restoreAll();
			
		} else if (this.TextureBackLst.Count > 0) {
			this.restoreTexture();
		}
		
	}
	
	
	public void Reset() {
		this.BeforeDash();
	}
	



	
	/// <summary>
	/// 恢复透明
	/// </summary>
	/// <param name="_timeDelay">Time delay.</param>
	public void RestoreAll(float _timeDelay = 0f) {
		
		//开个线程慢慢的做回复 嫌慢了的话可以传0
		RoleControl.m_pIns.StartCoroutine(this.restoreAll(_timeDelay));
		
	}


    /// <summary>
    /// 透明 以免遮挡其他的角色
    /// </summary>
	public void SwitchTextureWhenBeCovered() {

        // BackUpAll also fills TextureBackLst, so either mode already being active blocks this
        // call.
        if (this.TextureBackLst.Count > 0)
        {
            return;
        }

        if (npc.BeInDash)
        {
            return;
        }

        RoleTexture tex = npc.CurRoleTexture;

        //备份 并切换贴图
        this.BackUpAll(tex.GetModelRendererLst(), tex.TextureWhenBeCovered);

        npc.BeCovered = true;

    }
	
	/// <summary>
	/// 恢复全部
	/// </summary>
	/// <returns>The all.</returns>
	/// <param name="_delay">Delay.</param>
	private IEnumerator restoreAll(float _delay) {
		
		yield return new WaitForSeconds(_delay);
		
		this.restoreAll();
		
	}
	
	private void restoreAll() {
		
		RoleTexture tex = npc.CurRoleTexture;
		this.RestoreAll(tex.GetModelRendererLst());
        // Clears the covered flag once the original look is back.
        if (this.npc.BeCovered)
        {
            npc.BeCovered = false;
        }
		
	}
	
	
	/// <summary>
	/// For every material, saves the texture and shader and switches them to _texture and
	/// Transparent/Diffuse. Materials that have _Color also get their color saved and replaced with
	/// white at 0.3 alpha.
	/// </summary>
	public void BackUpAll(IList<Renderer> _renderLst, Texture _texture) {
		
		//使用前重置
		this.Reset();

		int curIndex = 0;
		
		for (int i = 0; i < _renderLst.Count; i++) {
			
			Renderer tRender = _renderLst[i];
			if (null == tRender) {
				continue;
			}
			
			//有可能有多个材质
			for (int t = 0; t < tRender.materials.Length; t++) {
				
				//备份当前
				this.TextureBackLst.Add(tRender.materials[t].mainTexture);
				this.ShaderBackLst.Add(tRender.materials[t].shader);
				curIndex++;
				
				tRender.materials[t].mainTexture = _texture;
				tRender.materials[t].shader = this.shader;


                if (tRender.materials[t].HasProperty("_Color"))
                {
                    ColorBackLst.Add (tRender.materials [t].color);
                    tRender.materials [t].color = new Color(1f, 1f, 1f, 0.3f);
                }
				
			}

		} //~i
		
	}
	
	
	/// <summary>
	/// 还原Texture
	/// </summary>
	public void RestoreAll(IList<Renderer> _renderLst) {
		
		//这个时候要结束了 松手的时候要恢复
		if (this.TextureBackLst.Count <= 0) {
			return;
		}

		int curIndex = 0;
		int colorIndex = 0;
		
		for (int i = 0; i < _renderLst.Count; i++) {
			
			Renderer tRender = _renderLst[i];
			if (null == tRender) {
				continue;
			}
			
			//有可能有多个材质
			for (int t = 0; t < tRender.materials.Length; t++) {
				
				//还原回原来的贴图
				tRender.materials[t].mainTexture = TextureBackLst[curIndex];
				// Texture and shader share one index per material, while colors use their own
				// counter.
				tRender.materials[t].shader = ShaderBackLst[curIndex];

                if (tRender.materials[t].HasProperty("_Color")) {
                    // Colors were saved only for materials with _Color, so they keep their own index.
                    tRender.materials[t].color = ColorBackLst [colorIndex++];
                }
				
				curIndex++;
			}
		} //~i
		
		//用完后重置
		this.TextureBackLst.Clear();
		// Clearing all three lists ends the covered mode, which re-enables restoreTexture and both
		// switch methods.
		this.ShaderBackLst.Clear();
        this.ColorBackLst.Clear ();
		
	}
	
	
}
