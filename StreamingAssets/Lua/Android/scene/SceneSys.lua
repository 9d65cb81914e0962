local M = {}
function M:OnInit(...) print("scene/SceneSys OnInit", ...) end
function M:Reset() print("scene/SceneSys Reset") end
function M:OnDelete() print("scene/SceneSys OnDelete") end
function M:OnSceneLoadEnd(call, name, complete)
  print("scene/SceneSys OnSceneLoadEnd", name)
  call()
end
return M
