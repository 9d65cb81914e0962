local M = {}
function M:OnInit(...) print("flow/fs_zalleroole OnInit", ...) end
function M:PreEnter() print("flow/fs_zalleroole PreEnter") end
function M:OnEnter() print("flow/fs_zalleroole OnEnter") end
function M:OnExit() print("flow/fs_zalleroole OnExit") end
function M:Reset() print("flow/fs_zalleroole Reset") end
function M:OnDelete() print("flow/fs_zalleroole OnDelete") end
return M
